/*
 * Shows a purchase popup for a gift package chosen by PayType, starts the payment, and grants the
 * package on success. Show(PayType, callback) reads the package's id and count arrays from
 * PayJsonData and lays out the prop, gun or double-coin view for that type. It then lets
 * PayUIConfigurator style the texts and buttons, and opens the box through UIManager in the scene
 * named "UIScene" or through GameUIManager elsewhere, where it also pauses play. SureOnClick hands
 * the pay type and SureCallBack to PayBuildPayManage, and SureCallBack and CancelOnclick close the
 * box and lift the pause in the same scene-dependent way. The overridden Show, Hide and Back hide
 * the gun camera while the popup covers UpgradeBox or WeaponBox, and bring it back afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PayBuild;

public class PropNotEnoughBox : UIBoxBase
{
    /// <summary>
    /// Set in Init; other code reaches the popup through this field.
    /// </summary>
    public static PropNotEnoughBox Instance;

    public EasyFontTextMesh titleText;
    public EasyFontTextMesh hintText1;
    public EasyFontTextMesh hintText2;
    public tk2dSprite[] propIconSpriteArr;
    public tk2dSprite[] propBgSpriteArr;
    public EasyFontTextMesh[] propCountTextArr;
    public tk2dSprite[] gunIconSpriteArr;
    public EasyFontTextMesh[] gunNameTextArr;
    public GameObject propContent;
    public GameObject gunContent;
    public GameObject doubleCoin;
    public GameObject btnClose;
    public GameObject btnCancel;
    public EasyFontTextMesh buyText;
    public tk2dSprite closeSprite;
    public BoxCollider buyBoxCollider;
    public GameObject buyParticle;
    
    /// <summary>
    /// Stored by Show and read later by SureCallBack and CancelOnclick, so Show must run before the
    /// buy or cancel buttons are used.
    /// </summary>
    private PayType curPayType;
    private Action<string> curPayCallBack;

    /// <summary>
    /// Parallel arrays from PayJsonData for the current type: propCountArr[i] is the amount for id
    /// propIdArr[i]. Depending on the type, an id names a prop or a gun.
    /// </summary>
    private int[] propIdArr;
    private int[] propCountArr;

    /// <summary>
    /// True when the popup was opened in UIScene over UpgradeBox or WeaponBox; Hide and Back then
    /// show the gun camera again.
    /// </summary>
    private bool isNeedToShow;

    public override void Init()
    {
        base.Init();
        Instance = this;
    }

    //道具不足弹窗数据设置
    public void Show(PayType payType, Action<string> payCallBack = null)
    {
        // Both arrays are fetched for every type, including types whose layout ignores them,
        // because SureCallBack grants from them later.
        curPayType = payType;
        curPayCallBack = payCallBack;
        propIdArr = SingletonBase<PayJsonData>.Instance.GetPropTypeArr(curPayType);
        propCountArr = SingletonBase<PayJsonData>.Instance.GetPropCountArr(curPayType);
        // Each branch switches on one combination of the three content groups and fills its slots;
        // a type not listed leaves the groups as a previous showing left them.
        switch(curPayType)
        {
            case PayType.DoubleCoin:
                propContent.SetActive(false);
                gunContent.SetActive(false);
                doubleCoin.SetActive(true);
                break;
            case PayType.OneKeyFullLevel:
                propContent.SetActive(false);
                gunContent.SetActive(true);
                doubleCoin.SetActive(false);
                // OneKeyFullLevel shows a single gun, the one currently selected in UpgradeBox,
                // instead of an id from the array.
                gunIconSpriteArr[0].gameObject.SetActive(true);
                gunIconSpriteArr[0].transform.localPosition = new Vector3(90f, 0f, 0f);
                gunIconSpriteArr[1].gameObject.SetActive(false);
                gunIconSpriteArr[0].SetSprite(GunData.Instance.GetIconName(UpgradeBox.Instance.CurGunId));
                gunNameTextArr[0].text = GunData.Instance.GetGunName(UpgradeBox.Instance.CurGunId);
                break;
            case PayType.NewPlayer:
            case PayType.ThreeStar:
            case PayType.FourStar:
            case PayType.CoinGift:
            case PayType.SmallCoin:
            case PayType.JewelGift:
            case PayType.FiveStar:
            case PayType.BaoLie:
            case PayType.BulletGift:
            case PayType.ChangXiangGift:
            case PayType.MonthCardGift:
                propContent.SetActive(true);
                gunContent.SetActive(false);
                doubleCoin.SetActive(false);
                PropQualityType propQuality;
                float modifyOffsetX = 0f;
                // The start offset keeps a row of icons spaced 120 apart centred on x = 90: one
                // prop sits at 90, two at 30 and 150, three at -30, 90 and 210.
                switch(propIdArr.Length)
                {
                    case 1:
                        modifyOffsetX = 90f;
                        break;
                    case 2:
                        modifyOffsetX = 30f;
                        break;
                    case 3:
                        modifyOffsetX = -30f;
                        break;
                }
                for(int i = 0; i < propIdArr.Length; i++)
                {
                    propIconSpriteArr[i].gameObject.SetActive(true);
                    propIconSpriteArr[i].transform.localPosition = new Vector3(modifyOffsetX + 120 * i, 0f, 0f);
                    propQuality = PropData.Instance.GetPropQualityType(propIdArr[i]);
                    propIconSpriteArr[i].SetSprite(PropData.Instance.GetIconName(propIdArr[i]));
                    // The background sprite name is built from the quality enum name in lower
                    // case, in the form "prop_<quality>_bg".
                    propBgSpriteArr[i].SetSprite("prop_" + propQuality.ToString().ToLower() + "_bg");
                    propCountTextArr[i].text = "x" + propCountArr[i];
                }
                // Hides the unused ones of the three prop slots, so a two-prop package turns off
                // slot 2.
                for(int i = propIdArr.Length; i < 3; i++)
                {
                    propIconSpriteArr[i].gameObject.SetActive(false);
                }
                break;
            case PayType.TimeLimit:
                propContent.SetActive(true);
                gunContent.SetActive(true);
                doubleCoin.SetActive(false);
                // TimeLimit uses a fixed layout: entry 0 is a prop at x = -60, and entries 1 and 2
                // are guns at x = 85 and 280, so its array must hold at least three ids.
                propIconSpriteArr[0].gameObject.SetActive(true);
                propIconSpriteArr[0].transform.localPosition = new Vector3(-60f, 0f, 0f);
                propIconSpriteArr[1].gameObject.SetActive(false);
                propIconSpriteArr[2].gameObject.SetActive(false);
                gunIconSpriteArr[0].gameObject.SetActive(true);
                gunIconSpriteArr[0].transform.localPosition = new Vector3(85f, 0f, 0f);
                gunIconSpriteArr[1].gameObject.SetActive(true);
                gunIconSpriteArr[1].transform.localPosition = new Vector3(280f, 0f, 0f);
                propQuality = PropData.Instance.GetPropQualityType(propIdArr[0]);
                propIconSpriteArr[0].SetSprite(PropData.Instance.GetIconName(propIdArr[0]));
                propBgSpriteArr[0].SetSprite("prop_" + propQuality.ToString().ToLower() + "_bg");
                propCountTextArr[0].text = "x" + propCountArr[0];
                gunNameTextArr[0].text = GunData.Instance.GetGunName(propIdArr[1]);
                gunIconSpriteArr[0].SetSprite(GunData.Instance.GetIconName(propIdArr[1]));
                gunNameTextArr[1].text = GunData.Instance.GetGunName(propIdArr[2]);
                gunIconSpriteArr[1].SetSprite(GunData.Instance.GetIconName(propIdArr[2]));
                break;
            case PayType.KuangFeng:
            case PayType.JiaoCha:
                propContent.SetActive(false);
                gunContent.SetActive(true);
                doubleCoin.SetActive(false);
                for(int i = 0; i < propIdArr.Length; i++)
                {
                    gunIconSpriteArr[i].gameObject.SetActive(true);
                    // One gun per id, 180 units apart starting at x = 0.
                    gunIconSpriteArr[i].transform.localPosition = new Vector3(180 * i, 0f, 0f);
                    gunNameTextArr[i].text = GunData.Instance.GetGunName(propIdArr[i]);
                    gunIconSpriteArr[i].SetSprite(GunData.Instance.GetIconName(propIdArr[i]));
                }
                break;
        }

        // Texts, buy label and close controls are styled for this type before the box becomes
        // visible.
        PayUIConfigurator.PayUIConfig(curPayType, titleText, hintText1, hintText2, buyText, closeSprite, btnClose, btnCancel, buyBoxCollider, null);
        // The scene name decides which UI manager owns the popup; in the game scene play stays
        // paused until the popup is cancelled or paid.
        if (Global.CurrentSceneName == "UIScene")
        {
            UIManager.Instance.Show(UIBoxType.PropNotEnoughBox);
        }
        else
        {
            GameUIManager.Instance.Show(UIBoxType.PropNotEnoughBox);
            GameData.Instance.IsPause = true;
        }

        //礼包统计
        CollectInfoEventType eventType = (CollectInfoEventType)Enum.Parse(typeof(CollectInfoEventType), "Gift_" + curPayType);
        // The statistics type is looked up by name as "Gift_" plus the pay type name, so
        // PayType.BaoLie maps to Gift_BaoLie; Enum.Parse throws ArgumentException if no such
        // member exists.
        CollectInfoEvent.SendGiftEvent(eventType, GiftEventType.Show, new string[] { "Level", SingletonBase<PlayerData>.Instance.GetCurrentLevelId().ToString() });
        // The finger-guide particle on the buy button follows the platform setting.
        buyParticle.SetActive(PlatformSetting.Instance.PlayFingerGuide);
    }

    //这里也重写一下show 和hide back ,监听配件箱和强化箱的显示与隐藏
    public override void Show()
    {
        base.Show();
        // Only in UIScene does the popup check which box it covers.
        if (Global.CurrentSceneName != "UIScene")
        {
            return;
        }
        // When UpgradeBox or WeaponBox is current, the gun camera is hidden while the popup is up,
        // and Hide or Back show it again.
        if (UIManager.Instance.CurrentUIBoxType == UIBoxType.UpgradeBox || UIManager.Instance.CurrentUIBoxType == UIBoxType.WeaponBox)
        {
            isNeedToShow = true;
            GunCameraManager.Instance.Hide();
        }
        else
        {
            isNeedToShow = false;
        }
    }

    public override void Hide()
    {
        base.Hide();
        // Restores the camera only if Show hid it.
        if (isNeedToShow)
        {
            GunCameraManager.Instance.Show();
        }
    }

    public override void Back()
    {
        base.Back();
        if (isNeedToShow)
        {
            GunCameraManager.Instance.Show();
        }
    }
    //取消按钮回调
    public void CancelOnclick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        // Cancelling repeats the closing steps of SureCallBack, but it grants nothing and sends no
        // pay event.
        if (Global.CurrentSceneName == "UIScene")
        {
            UIManager.Instance.Hide(UIBoxType.PropNotEnoughBox);
            // When the guide state is set, HomeBox's guide is shown again after the popup closes.
            if (PlayerData.Instance.GetGuideState())
            {
                HomeBox.Instance.ShowGuide();
            }
        }
        else
        {
            GameUIManager.Instance.Hide(UIBoxType.PropNotEnoughBox);
            // In the game scene, input goes back to GamePlayerUI, its translucent mask is shown at
            // 0.4, and the pause set by Show is lifted.
            EventLayerManager.Instance.SetEventLayer(UIBoxType.GamePlayerUI);
            TranslucentUIMaskManager.Instance.Show(UIBoxType.GamePlayerUI, 0.4f);
            GameData.Instance.IsPause = false;
            // For the star packages, the game manager's wait for the score box is stopped.
            switch (curPayType)
            {
                case PayType.ThreeStar:
                case PayType.FourStar:
                case PayType.FiveStar:
                    GameManager.Instance.StopWaitForScoreBox();
                    break;
            }
        }
    }
    //支付回调
    private void SureCallBack(string result)
    {
        // Any result other than "Success" leaves the popup open and grants nothing.
        if (result.CompareTo("Success") != 0)
        {
            return;
        }
        if (Global.CurrentSceneName == "UIScene")
        {
            UIManager.Instance.Hide(UIBoxType.PropNotEnoughBox);
            if (SingletonBase<PlayerData>.Instance.GetGuideState())
            {
                HomeBox.Instance.ShowGuide();
            }
        }
        else
        {
            MonoSingletonBase<GameUIManager>.Instance.Hide(UIBoxType.PropNotEnoughBox);
            EventLayerManager.Instance.SetEventLayer(UIBoxType.GamePlayerUI);
            TranslucentUIMaskManager.Instance.Show(UIBoxType.GamePlayerUI, 0.4f);
            SingletonBase<GameData>.Instance.IsPause = false;
            switch (curPayType)
            {
                case PayType.ThreeStar:
                case PayType.FourStar:
                case PayType.FiveStar:
                    MonoSingletonBase<GameManager>.Instance.StopWaitForScoreBox();
                    break;
            }
        }

        //礼包统计
        CollectInfoEventType eventType = (CollectInfoEventType)Enum.Parse(typeof(CollectInfoEventType), "Gift_" + curPayType);
        CollectInfoEvent.SendGiftEvent(eventType, GiftEventType.Pay, new string[] { "Level", SingletonBase<PlayerData>.Instance.GetCurrentLevelId().ToString() });
        // A callback passed to Show replaces all the reward handling below: in that case neither
        // the purchase flags nor the items are granted here.
        if(curPayCallBack != null)
        {
            curPayCallBack(result);
        }
        else
        {
            // The first switch records purchase flags and the second grants items. A type missing
            // from one switch gets only the other part; DoubleCoin, for example, only sets its
            // flag.
            switch (curPayType)
            {
                case PayType.DoubleCoin:
                    SingletonBase<PlayerData>.Instance.SetDoubleCoin(true);
                    break;
                case PayType.NewPlayer:
                    SingletonBase<PlayerData>.Instance.SetNewPlayer(true);
                    break;
                case PayType.KuangFeng:
                    SingletonBase<PlayerData>.Instance.SetKuangFeng(true);
                    break;
                case PayType.JiaoCha:
                    SingletonBase<PlayerData>.Instance.SetJiaoCha(true);
                    break;
                case PayType.TimeLimit:
                    SingletonBase<PlayerData>.Instance.SetTimeLimit(true);
                    break;
                case PayType.ChangXiangGift:
                    SingletonBase<PlayerData>.Instance.SetChangXiangGiftState(true);
                    break;
                case PayType.MonthCardGift:
                    SingletonBase<PlayerData>.Instance.SetMonthCardGiftState(true);
                    SingletonBase<PlayerData>.Instance.SetMonthCardGiftAutoRenewState(true);
                    // Only the month number, 1 to 12, of the purchase date is stored.
                    SingletonBase<PlayerData>.Instance.SetBuyMonthCardDate(DateTime.Now.Month);
                    SingletonBase<PlayerData>.Instance.SetMonthCardGiftRewardsState(true);
                    break;
            }


            switch (curPayType)
            {
                case PayType.NewPlayer:
                case PayType.ThreeStar:
                case PayType.FourStar:
                case PayType.CoinGift:
                case PayType.SmallCoin:
                case PayType.JewelGift:
                case PayType.FiveStar:
                case PayType.BaoLie:
                case PayType.BulletGift:
                case PayType.ChangXiangGift:
                case PayType.MonthCardGift:
                    {
                        for (int i = 0; i < propIdArr.Length; i++)
                        {
                            // Prop ids start at 1 while PropType starts at 0, so id 1 becomes
                            // (PropType)0.
                            PropType propType = (PropType)(propIdArr[i] - 1);
                            SingletonBase<PlayerData>.Instance.AddPropCount(propType, propCountArr[i]);
                        }
                        if (curPayType == PayType.BaoLie)
                        {
                            GamePlayerUI.Instance.BaoLieCallBack();
                        }
                    }
                    break;
                case PayType.TimeLimit:
                case PayType.KuangFeng:
                case PayType.JiaoCha:
                    {
                        List<int> playerHaveGunList = SingletonBase<PlayerData>.Instance.GetPlayerHaveGun();
                        for (int i = 0; i < propIdArr.Length; i++)
                        {
                            // In these packages, ids 1 to 3 are props granted as above, and larger
                            // ids are guns.
                            if (propIdArr[i] < 4)
                            {
                                PropType propType1 = (PropType)(propIdArr[i] - 1);
                                SingletonBase<PlayerData>.Instance.AddPropCount(propType1, propCountArr[i]);
                            }
                            else
                            {
                                // A gun the player already owns is turned into its cost instead:
                                // GunData gives the cost type and count. For example, a gun
                                // costing 500 of some prop adds 500 of that prop.
                                if (playerHaveGunList.Contains(propIdArr[i]))
                                {
                                    int convertType = SingletonBase<GunData>.Instance.GetCostType(propIdArr[i]);
                                    PropType convertPropType = SingletonBase<PropData>.Instance.GetPropType(convertType);
                                    int addCount = SingletonBase<GunData>.Instance.GetCostCount(propIdArr[i]);
                                    SingletonBase<PlayerData>.Instance.AddPropCount(convertPropType, addCount);
                                }
                                else
                                {
                                    SingletonBase<PlayerData>.Instance.AddGun(propIdArr[i]);
                                }
                            }
                        }
                    }
                    break;
            }
        }
    }

    //购买按钮回调
    public void SureOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        // Closing and rewards happen only in SureCallBack; the click event below is sent whether
        // or not the payment later succeeds.
        PayBuildPayManage.Instance.Pay((int)curPayType, SureCallBack);//传入payType进行支付

        //礼包统计
        CollectInfoEventType eventType = (CollectInfoEventType)Enum.Parse(typeof(CollectInfoEventType), "Gift_" + curPayType);
        CollectInfoEvent.SendGiftEvent(eventType, GiftEventType.Click, new string[] { "Level", SingletonBase<PlayerData>.Instance.GetCurrentLevelId().ToString() });
    }
}
