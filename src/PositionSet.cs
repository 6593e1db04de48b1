/// <summary>Which side of its speaker a chat bubble sits on.</summary>
public enum PositionSet
{
    up,
    down,
    left,
    right
}
