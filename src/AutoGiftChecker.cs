/// <summary>
/// The rules that decide when a gift pack opens by itself: on entering the home screen, during a
/// level, at the end of the tutorial and at the end of a won level. The packs opened at a level's
/// end are star packs, whose cancel or purchase releases GameManager's wait for the score box. Each
/// Is… check opens at most one pack and returns whether it did. The review build (ShenHe) opens
/// none.
/// </summary>
public static class AutoGiftChecker
{
    /// <summary>
    /// Set while a pack of that kind is due on the home screen, which holds the tutorial back. No
    /// rule opens the C-type bag, so its flag stays false.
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

    /// <summary>
    /// Before the UI scene shows HomeBox as its first box: sets afresh the flag of the one home
    /// offer that is due, the month card's reward, else the month card, else the ChangXiang gift.
    /// </summary>
    public static void CheckHomeGift()
    {
        PlayerData data = PlayerData.Instance;
        bool review = PlatformSetting.Instance.PayVersionType == PayVersionItemType.ShenHe;
        IsMonthCardGiftRewardEnabled = !review && data.GetMonthCardGiftState() && !data.GetMonthCardGiftRewardsState();
        IsMonthCardGiftEnabled = !review && !data.GetMonthCardGiftState() && !data.GetIsShowedMonthCardGift();
        IsChangXiangGiftEnabled = !review && !IsMonthCardGiftRewardEnabled && !IsMonthCardGiftEnabled && !data.GetChangXiangGiftState() && !data.GetIsShowedChangXiangdGift();
    }

    /// <summary>
    /// After HomeBox is shown: opens the offer whose flag is set. The month card and ChangXiang
    /// offers open once, and their home buttons stay from then on.
    /// </summary>
    public static void ShowHomeGift()
    {
        if (IsMonthCardGiftRewardEnabled)
        {
            UIManager.Instance.Show(UIBoxType.MonthCardRewardBox);
        }
        else if (IsMonthCardGiftEnabled)
        {
            UIManager.Instance.Show(UIBoxType.MonthCardBox);
            PlayerData.Instance.SetIsShowedMonthCardGift(true);
            HomeBox.Instance.SetMonthCardButton();
        }
        else if (IsChangXiangGiftEnabled)
        {
            PropNotEnoughBox.Instance.Show(PayType.ChangXiangGift);
            PlayerData.Instance.SetIsShowedChangXiangGift(true);
            HomeBox.Instance.SetChangXiangButton();
        }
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
