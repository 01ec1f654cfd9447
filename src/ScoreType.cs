/// <summary>
/// Grades ordered from D, lowest at 0, up to S at 4.
/// </summary>
public enum ScoreType
{
    D,
    C,
    B,
    A,
    S,
}
