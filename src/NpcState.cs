/// <summary>
/// NPC condition values: Normal 0, Weak 1, Dead 2, in order.
/// </summary>
public enum NpcState
{
    Normal,
    Weak,
    Dead
}
