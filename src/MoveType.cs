/// <summary>
/// Movement modes Walk, Move and Run, valued 0, 1 and 2.
/// </summary>
public enum MoveType
{
    Walk,
    Move,
    Run,
}
