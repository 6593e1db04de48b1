/// <summary>The character a mission is played as.</summary>
public enum PlayerTypes
{
    Dad,
    Mom,
    Boy,
    Girl
}
