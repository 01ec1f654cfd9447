/// <summary>
/// The rules that decide when a gift pack opens by itself: after a level, during the tutorial,
/// after entering boxes a number of times.
/// </summary>
public static class AutoGiftChecker
{
    public static bool IsCTypeBagEnabled;

    public static bool IsChangXiangGiftEnabled;

    public static bool IsMonthCardGiftEnabled;

    public static bool IsMonthCardGiftRewardEnabled;

    /// <summary>
    /// How often LevelBox and UpgradeBox were entered; the gift rules count these.
    /// </summary>
    public static int iEnterLevelBoxTimes;

    public static int iEnterUpgradeBoxTimes;

    public static bool IsShowATypeBag(bool fromGuide)
    {
        throw new System.NotImplementedException();
    }

    public static bool IsShowBTypeBag()
    {
        throw new System.NotImplementedException();
    }

    public static bool IsShowLevelGift()
    {
        throw new System.NotImplementedException();
    }

    public static bool IsShowPassGift()
    {
        throw new System.NotImplementedException();
    }
}
