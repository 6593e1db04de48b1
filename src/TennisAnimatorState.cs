/// <summary>The tennis player's animator parameters, by name.</summary>
public enum TennisAnimatorState
{
    Walk,
    AttackLeft,
    AttackRight,
    DoneStartWalk
}
