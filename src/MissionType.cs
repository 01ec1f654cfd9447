/// <summary>
/// Five mission goals valued 0 to 4 in declaration order.
/// </summary>
public enum MissionType
{ 
    Clear,
    Stick,
    Protect,
    Beat,
    Search,
}
