/*
 * Drives the home screen. It keeps the purchase buttons' visibility in step with PlayerData,
 * decides how the month card button looks, starts the tutorial's first step, and routes each
 * button to another box. Most button handlers also send an analytics event tagged with the current
 * level. Init subscribes to PlayerData change events and sets the starting button states.
 * GuideFocus starts the tutorial only while PlayerData still has the guide flag set and none of
 * the automatic gift checks is enabled.
 */
using UnityEngine;
using System;

public class HomeBox : UIBoxBase
{
    public static HomeBox Instance;

    public Transform btnStartTran;

    public GameObject btnTimeLimit;
    public GameObject btnJiaoCha;
    public GameObject btnKuangFeng;
    public GameObject btnBaoYue;
    public GameObject btnChangXiang;
    public tk2dSprite vipSprite;

    public GameObject tipSprite;

    public override void Init()
    {
        base.Init();

        Instance = this;

        // The handlers ignore the bool they receive. Any change event hides the matching button
        // or, for the month card, switches it to the claimed look.
        SingletonBase<PlayerData>.Instance.TimeLimitChangeEvent += TimeLimitStateChange;
        SingletonBase<PlayerData>.Instance.JiaoChaChangeEvent += JiaoChaStateChange;
        SingletonBase<PlayerData>.Instance.KuangFengChangeEvent += KuangFengStateChange;
        SingletonBase<PlayerData>.Instance.ChangXiangChangeEvent += ChangXiangStateChange;
        SingletonBase<PlayerData>.Instance.MonthCardChangeEvent += MonthCardLimitStateChange;

        // Each of these buttons is shown only while its purchase is not recorded in PlayerData.
        btnTimeLimit.SetActive(!SingletonBase<PlayerData>.Instance.GetTimeLimit());
        btnJiaoCha.SetActive(!SingletonBase<PlayerData>.Instance.GetJiaoCha());
        btnKuangFeng.SetActive(!SingletonBase<PlayerData>.Instance.GetKuangFeng());


        SetChangXiangButton();

        SetMonthCardButton();
    }

    public void SetTipState()
    {
        // Reads both counts from the MissionBox instance; the badge shows when either count is
        // above zero.
        int dailyAvailableCount = MissionBox.Instance.CheckDailyCount();
        int achievementAvailableCount = MissionBox.Instance.CheckAchievementCount();

        tipSprite.SetActive(dailyAvailableCount > 0 || achievementAvailableCount > 0);
    }

    public void SetChangXiangButton()
    {
        // Shown only when the gift is not bought and has already been shown to the player.
        btnChangXiang.SetActive(!SingletonBase<PlayerData>.Instance.GetChangXiangGiftState() && SingletonBase<PlayerData>.Instance.GetIsShowedChangXiangdGift());
    }

    public void SetMonthCardButton()
    {
        // Month card flow. An active card bought in an earlier month either renews (the current
        // month is recorded, its reward is reset, and the button shows the claimed look) or expires
        // (its state is cleared and the button can be bought again).
        btnBaoYue.SetActive(SingletonBase<PlayerData>.Instance.GetIsShowedMonthCardGift());

        // Visibility depends only on the shown flag set above. The branches below choose the look
        // and whether the BoxCollider takes clicks.
        if (SingletonBase<PlayerData>.Instance.GetMonthCardGiftState())
        {
            // Only the month number is compared. For example, a card recorded for month 3 and
            // checked in month 4 takes the renew or expire branch; checked in month 3, it keeps
            // the claimed look.
            if (DateTime.Now.Month != SingletonBase<PlayerData>.Instance.GetBuyMonthCardDate())
            {
                if(SingletonBase<PlayerData>.Instance.GetMonthCardGiftAutoRenewState())
                {
                    SingletonBase<PlayerData>.Instance.SetBuyMonthCardDate(DateTime.Now.Month);
                    SingletonBase<PlayerData>.Instance.SetMonthCardGiftRewardsState(false);
                    // The claimed look has the collider off so the button cannot be pressed and
                    // the after sprite at 0.8 scale. The buyable look has the collider on and the
                    // before sprite at 1.2 scale.
                    btnBaoYue.GetComponent<BoxCollider>().enabled = false;
                    vipSprite.SetSprite("btn_monthcard_gift_after");
                    vipSprite.scale = Vector3.one * 0.8f;
                }
                else
                {
                    SingletonBase<PlayerData>.Instance.SetMonthCardGiftState(false);
                    btnBaoYue.GetComponent<BoxCollider>().enabled = true;
                    vipSprite.SetSprite("btn_monthcard_gift_before");
                    vipSprite.scale = Vector3.one * 1.2f;
                }
            }
            else
            {
                btnBaoYue.GetComponent<BoxCollider>().enabled = false;
                vipSprite.SetSprite("btn_monthcard_gift_after");
                vipSprite.scale = Vector3.one * 0.8f;
            }
        }
        else
        {
            btnBaoYue.GetComponent<BoxCollider>().enabled = true;
            vipSprite.SetSprite("btn_monthcard_gift_before");
            vipSprite.scale = Vector3.one * 1.2f;
        }
    }

    #region 事件回调
    private void ChangXiangStateChange(bool state)
    {
        btnChangXiang.SetActive(false);
    }

    private void MonthCardLimitStateChange(bool state)
    {
        btnBaoYue.GetComponent<BoxCollider>().enabled = false;
        vipSprite.SetSprite("btn_monthcard_gift_after");
        vipSprite.scale = Vector3.one * 0.8f;
    }

    private void TimeLimitStateChange(bool state)
    {
        btnTimeLimit.SetActive(false);
    }

    private void JiaoChaStateChange(bool state)
    {
        btnJiaoCha.SetActive(false);
    }

    private void KuangFengStateChange(bool state)
    {
        btnKuangFeng.SetActive(false);
    }
    #endregion

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void CurrentFocusPanel()
    {
        // Each time the home screen takes focus, the property box is shown along with it.
        base.CurrentFocusPanel();

        PropertyBox.Instance.Show();
    }

    public override void GuideFocus()
    {
        base.GuideFocus();

        // The empty branch means any enabled automatic gift check stops the guide from starting on
        // this focus.
        if(AutoGiftChecker.IsCTypeBagEnabled ||
            AutoGiftChecker.IsChangXiangGiftEnabled||
            AutoGiftChecker.IsMonthCardGiftEnabled||
            AutoGiftChecker.IsMonthCardGiftRewardEnabled)
        {

        }
        else if (PlayerData.Instance.GetGuideState())//从第一轮流程进入此界面
        {
            ShowGuide();
        }
    }

    public void ShowGuide()
    {
        // Starts the tutorial at its home step and lifts the start button onto the Guide layer at
        // sort order 100 so it sits above the guide overlay.
        GuideBox.Instance.Show(GuideType.HomeBox_Start);

        Util.ChangeLayer(btnStartTran, LayerMask.NameToLayer("Guide"), true);
        Util.ChangeSortLayer(btnStartTran, 100);
    }

    #region 按钮点击事件
    public void LevelOnClick()
    {
        // During the guide, the start button goes back to the UI layer at order 0, undoing
        // ShowGuide, before the level box opens.
        if (PlayerData.Instance.GetGuideState())
        {
            Util.ChangeLayer(btnStartTran, LayerMask.NameToLayer("UI"), true);
            Util.ChangeSortLayer(btnStartTran, 0);
        }

        AudioManager.Instance.PlaySound(SoundName.Click);
        
        UIManager.Instance.Show(UIBoxType.LevelBox);
    }

    public void SettingOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);

        UIManager.Instance.Show(UIBoxType.SettingBox);
    }

    public void EquipOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        // Equip, mission and shop call ClearStack before showing their box. The level, setting and
        // month card buttons show theirs without clearing.
        UIManager.Instance.ClearStack();
        UIManager.Instance.Show(UIBoxType.PackageBox);

        CollectInfoEvent.SendEvent(CollectInfoEventType.Ui_Bag, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
    }

    public void MissionOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        UIManager.Instance.ClearStack();
        UIManager.Instance.Show(UIBoxType.MissionBox);

        CollectInfoEvent.SendEvent(CollectInfoEventType.Ui_Mission, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
    }

    public void ShopOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        UIManager.Instance.ClearStack();
        UIManager.Instance.Show(UIBoxType.ShopBox);
    }

    public void TimeLimitOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        // Each paid gift button opens PropNotEnoughBox with its own PayType and logs an Activate
        // gift event with the current level id. The month card button opens MonthCardBox instead.
        PropNotEnoughBox.Instance.Show(PayType.TimeLimit);

        CollectInfoEvent.SendGiftEvent(CollectInfoEventType.Gift_TimeLimit, GiftEventType.Activate,"Level", SingletonBase<PlayerData>.Instance.GetCurrentLevelId().ToString());
    }

    public void JiaoChaOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        PropNotEnoughBox.Instance.Show(PayType.JiaoCha);

        CollectInfoEvent.SendGiftEvent(CollectInfoEventType.Gift_JiaoCha, GiftEventType.Activate, "Level", SingletonBase<PlayerData>.Instance.GetCurrentLevelId().ToString());
    }

    public void KuangFengOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        PropNotEnoughBox.Instance.Show(PayType.KuangFeng);

        CollectInfoEvent.SendGiftEvent(CollectInfoEventType.Gift_KuangFeng, GiftEventType.Activate, "Level", SingletonBase<PlayerData>.Instance.GetCurrentLevelId().ToString());
    }

    public void BaoYueOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);

        UIManager.Instance.Show(UIBoxType.MonthCardBox);

        CollectInfoEvent.SendGiftEvent(CollectInfoEventType.Gift_MonthCardGift, GiftEventType.Activate, "Level", SingletonBase<PlayerData>.Instance.GetCurrentLevelId().ToString());
    }

    public void ChangXiangOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        PropNotEnoughBox.Instance.Show(PayType.ChangXiangGift);

        CollectInfoEvent.SendGiftEvent(CollectInfoEventType.Gift_ChangXiangGift, GiftEventType.Activate, "Level", SingletonBase<PlayerData>.Instance.GetCurrentLevelId().ToString());
    }
    #endregion
}
