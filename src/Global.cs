/// <summary>
/// State kept across scenes: the scene the Loading scene goes on to, whether this is the first
/// start of the session, and the box the UI scene opens first.
/// </summary>
public static class Global
{
    public static string CurrentSceneName = "UIScene";

    public static UIBoxType FirstShowBox = UIBoxType.HomeBox;

    public static bool IsFirstIn = true;
}
