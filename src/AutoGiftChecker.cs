/// <summary>
/// The rules that decide when a gift pack opens by itself, through PropNotEnoughBox: during a
/// level, at the end of the tutorial and at the end of a won level. The packs opened at a level's
/// end are star packs, whose cancel or purchase releases GameManager's wait for the score box. Each
/// Is… check opens at most one pack and returns whether it did. The review build (ShenHe) opens
/// none.
/// </summary>
public static class AutoGiftChecker
{
    /// <summary>
    /// Set while a pack of that kind is due on the home screen, which holds the tutorial back. No
    /// rule here opens a pack on the home screen, so they stay false.
    /// </summary>
    public static bool IsCTypeBagEnabled;

    public static bool IsChangXiangGiftEnabled;

    public static bool IsMonthCardGiftEnabled;

    public static bool IsMonthCardGiftRewardEnabled;

    /// <summary>
    /// How often LevelBox and UpgradeBox were entered outside the tutorial in this run; the B-type
    /// bag reads the first.
    /// </summary>
    public static int iEnterLevelBoxTimes;

    public static int iEnterUpgradeBoxTimes;

    /// <summary>
    /// The A-type bag (ThreeStar) is shown once, recorded in the save's Gift/ATypeBag: at the end
    /// of the tutorial, or at the first won level if the tutorial did not show it.
    /// </summary>
    public static bool IsShowATypeBag(bool fromGuide)
    {
        if (PlayerData.Instance.GetATypeBagState() || !Show(PayType.ThreeStar))
        {
            return false;
        }
        PlayerData.Instance.SetATypeBagState(true);
        return true;
    }

    /// <summary>
    /// The B-type bag (FourStar) is shown once, recorded in the save's Gift/BTypeBag, at a won
    /// level once the level box has been entered three times.
    /// </summary>
    public static bool IsShowBTypeBag()
    {
        if (PlayerData.Instance.GetBTypeBagState() || iEnterLevelBoxTimes < 3 || !Show(PayType.FourStar))
        {
            return false;
        }
        PlayerData.Instance.SetBTypeBagState(true);
        return true;
    }

    /// <summary>
    /// The level gift (BaoLie, burning grenades thrown at once) during a level.
    /// </summary>
    public static bool IsShowLevelGift()
    {
        return Show(PayType.BaoLie);
    }

    /// <summary>
    /// The pass gift (FiveStar) at every level won with the top grade, S.
    /// </summary>
    public static bool IsShowPassGift()
    {
        return GameData.Instance.scoreType == ScoreType.S && Show(PayType.FiveStar);
    }

    private static bool Show(PayType payType)
    {
        if (PlatformSetting.Instance.PayVersionType == PayVersionItemType.ShenHe)
        {
            return false;
        }
        PropNotEnoughBox.Instance.Show(payType);
        return true;
    }
}
