/// <summary>
/// Gift event kinds in declared order, Activate at zero through Pay at four.
/// </summary>
public enum GiftEventType
{  
    Activate,
    Auto,
    Show,
    Click,
    Pay,
}
