/// <summary>
/// Start modes with explicit values: Move is 0 and Idle is 1.
/// </summary>
public enum StartType
{   
    Move = 0,
	Idle = 1,
}
