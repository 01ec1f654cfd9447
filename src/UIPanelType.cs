/// <summary>
/// Canvas layer identifiers valued 0 to 5, UICanvas through FifthCanvas.
/// </summary>
public enum UIPanelType
{
    UICanvas,
    FirstCanvas,
    SecondCanvas,
    ThirdCanvas,
    FourthCanvas,
    FifthCanvas,
}
