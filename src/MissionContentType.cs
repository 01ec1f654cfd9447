/// <summary>
/// Mission categories: Daily is zero and Achievement is one.
/// </summary>
public enum MissionContentType
{
    Daily,
    Achievement,
}
