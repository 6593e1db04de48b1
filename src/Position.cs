/// <summary>Which side of its target a target marker sits on.</summary>
public enum Position
{
    up,
    down,
    left,
    right
}
