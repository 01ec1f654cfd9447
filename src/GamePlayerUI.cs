/*
 * In-level HUD that shows health, loaded and reserve bullets, the mission counter, the equipped
 * prop and the weapon crosshair. Its buttons are routed to the player controller, the grenade
 * manager and the purchase boxes. Init must run first: it sets the static Instance, reads the
 * level's mission and the equipped prop from the data singletons, and subscribes to GameData and
 * PlayerData change events, whose handlers then redraw the labels. Using a prop takes one from
 * PlayerData and from the HUD count, then applies the prop's effect by its type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GamePlayerUI : UIBoxBase
{
    public static GamePlayerUI Instance;

    public GameObject btnExchange;

    public GameObject btnProp;

    public GameObject btnBulletGift;

    public Transform btnFireTran;

    public Transform btnBulletTran;

    public Transform playerHpTran;

    public tk2dClippedSprite hpSprite;

    public EasyFontTextMesh bulletCountText;

    public EasyFontTextMesh missionText;

    public EasyFontTextMesh propCountText;

    public tk2dSprite targetSprite;

    public tk2dSprite currentGunIcon;

    public tk2dSprite propIcon;

    private int currentId;

    private MissionType missionType;

    private int missionCount;

    private string missionDesc;

    private PropType propType;

    private int propCount;

    /// <summary>
    /// Setting the count also drives visibility. At zero or below, the icon and label hide and the
    /// player's equipped prop is cleared, so running out unequips the prop.
    /// </summary>
    public int PropCount
    {
        get
        {
            return propCount;
        }
        set
        {
            propCount = value;
            if (propCount > 0)
            {
                propIcon.gameObject.SetActive(true);
                propCountText.gameObject.SetActive(true);
                propCountText.text = "x" + propCount.ToString();
            }
            else
            {
                propIcon.gameObject.SetActive(false);
                propCountText.gameObject.SetActive(false);
                PlayerData.Instance.SetPropEquip(string.Empty);
            }
        }
    }

    /// <summary>
    /// Subscribes to singleton events without unsubscribing here, so Init should run once per HUD
    /// instance; the PlayerData event, which outlives the level, is left at destroy.
    /// </summary>
    public override void Init()
    {
        base.Init();
        // Static handle used by other boxes; for example, RebornBox throws grenades through this
        // HUD after a revive.
        Instance = this;
        currentId = PlayerData.Instance.GetCurrentId();
        List<int> gunIdList = PlayerData.Instance.GetWeaponEquip();
        // The swap button appears only when more than one weapon is equipped.
        btnExchange.SetActive(gunIdList.Count > 1);
        GameData.Instance.HpChangeEvent += HpChange;
        GameData.Instance.BulletCountChangeEvent += BulletCountChange;
        PlayerData.Instance.BulletChangeEvent += HasBulletCountChange;
        GameData.Instance.WeaponExchangeEvent += WeaponExchange;
        string propId = PlayerData.Instance.GetPropEquip();
        if (string.IsNullOrEmpty(propId))
        {
            propIcon.gameObject.SetActive(false);
            propCountText.gameObject.SetActive(false);
            // Writes the field rather than the property, so this path clears no equipped prop.
            propCount = 0;
        }
        else
        {
            int propIdNumber = int.Parse(propId);
            // Prop ids start at 1 while the enum starts at 0, so id "5" gives (PropType)4. The +1
            // added when PropData is queried later undoes this offset.
            propType = (PropType)(propIdNumber - 1);
            propIcon.SetSprite(PropData.Instance.GetIconName(propIdNumber));
            PropCount = PlayerData.Instance.GetPropCount(propType);
        }
        // The mission string has the form "type&count": "2&60" gives (MissionType)2 with a count
        // of 60, and its description is fetched with id 3.
        string[] missionParts = LevelData.Instance.GetLevelMission(currentId).Split('&');
        int missionTypeId = int.Parse(missionParts[0]);
        missionType = (MissionType)missionTypeId;
        missionCount = int.Parse(missionParts[1]);
        missionDesc = MissionData.Instance.GetMissionDesc(missionTypeId + 1);
        GameData.Instance.MissionCountChangeEvent += MissionCountChange;
        GameData.Instance.missionType = missionType;
        GameData.Instance.MissionCount = missionCount;
        switch (missionType)
        {
            case MissionType.Clear:
                missionText.text = missionDesc;
                break;
            case MissionType.Beat:
                missionText.text = missionDesc;
                break;
            // Timed missions seed GameData's timer with the count and show the bare number until
            // the first MissionCountChange puts it into the description.
            case MissionType.Stick:
                GameData.Instance.missionTime = missionCount;
                missionText.text = missionCount.ToString();
                break;
            case MissionType.Protect:
                GameData.Instance.missionTime = missionCount;
                missionText.text = missionCount.ToString();
                break;
        }
    }

    public override void Show()
    {
        base.Show();
        if (PlayerData.Instance.GetGuideState())
        {
            StartCoroutine("IEShowGuideBox");
        }
    }

    IEnumerator IEShowGuideBox()
    {
        // Input is blocked for the one-second wait. The guide state is read again afterwards, so a
        // guide that ended during the wait is not shown.
        EventLayerManager.Instance.SetEventLayer(EventLayer.Nothing);
        yield return new WaitForSeconds(1f);
        if (PlayerData.Instance.GetGuideState())
        {
            GameData.Instance.IsPause = true;
            GuideBox.Instance.Show(GuideType.Game_Blood);
            // Raises the health bar's sort order to 100 so it draws above the guide box.
            Util.ChangeSortLayer(playerHpTran, 100);
        }
    }

    public override void Hide()
    {
        base.Hide();
        this.gameObject.SetActive(false);
    }

    private void WeaponExchange(int weaponId)
    {
        // The tens digit picks the crosshair: 23 / 10 = 2 gives the same sprite as family 3. Ids
        // whose tens digit is not 1 to 4 keep the previous crosshair.
        switch (weaponId / 10)
        {
            case 1:
                targetSprite.SetSprite("target_handgun");
                break;
            case 2:
            case 3:
                targetSprite.SetSprite("target_chongfeng");
                break;
            case 4:
                targetSprite.SetSprite("target_xiandan");
                break;
        }
        currentGunIcon.SetSprite(GunData.Instance.GetIconName(weaponId));
    }

    private void HpChange(float hp)
    {
        // Below about a third of max health one warning effect is shown, and below about two
        // thirds another. Nothing here hides them; that happens when a blood bag heals past the
        // same thresholds.
        float hpRatio = hp / GameData.Instance.MaxHp;
        if (hpRatio < 0.334f)
        {
            ParticleManager.Instance.ShowGuangLight();
        }
        else if (hpRatio < 0.667f)
        {
            ParticleManager.Instance.ShowBanLight();
        }
        // Shifts the clip window left by the missing share. At a ratio of 0.25 the rect spans
        // -0.75 to 0.25, so only the left quarter of the bar stays visible.
        hpSprite.ClipRect = new Rect(hpRatio - 1, 0f, 1f, 1f);
    }

    private void OnDestroy()
    {
        PlayerData.Instance.BulletChangeEvent -= HasBulletCountChange;
    }

    private void HasBulletCountChange(int hasBulletCount)
    {
        // Both bullet handlers write "loaded/reserve". This one receives the new reserve and reads
        // the loaded count from GameData.
        bulletCountText.text = GameData.Instance.BulletCount + "/" + hasBulletCount;
    }

    private void BulletCountChange(int bulletCount)
    {
        // This one receives the new loaded count and reads the reserve from the Bullet prop count.
        bulletCountText.text = bulletCount + "/" + PlayerData.Instance.GetPropCount(PropType.Bullet);
    }

    /// <summary>
    /// Reaching zero ends the game as a win unless it has already ended; the label still updates
    /// afterwards for timed missions.
    /// </summary>
    private void MissionCountChange(int missionCount)
    {
        if (missionCount <= 0 && !GameData.Instance.IsGameEnd)
        {
            GameManager.Instance.GameEnd(true);
        }
        switch (missionType)
        {
            case MissionType.Clear:
                break;
            case MissionType.Beat:
                break;
            case MissionType.Stick:
                // Replace swaps every capital N in the description for the remaining count.
                missionText.text = missionDesc.Replace("N", missionCount.ToString());
                break;
            case MissionType.Protect:
                missionText.text = missionDesc.Replace("N", missionCount.ToString());
                break;
        }
    }

    private void PauseOnClick()
    {
        // Pauses before swapping the HUD for the pause box; PauseBox's resume undoes both steps.
        GameData.Instance.IsPause = true;
        GameUIManager.Instance.Hide(UIBoxType.GamePlayerUI);
        GameUIManager.Instance.Show(UIBoxType.PauseBox);
    }

    private void ExchangeOnClick()
    {
        PlayerController.Instance.Exchange();
    }

    private void FireOnDown()
    {
        PlayerController.Instance.FireOnDown();
    }

    private void FireOnUp()
    {
        PlayerController.Instance.FireOnUp();
    }

    private void FireOnClick()
    {
        // During the guide the fire tap is forwarded so the guide box can advance. Otherwise
        // firing is handled only by the down and up handlers.
        if (PlayerData.Instance.GetGuideState())
        {
            GuideBox.Instance.SimulateFireOnClick();
        }
    }

    private void TargetOnDown()
    {
    }

    private void TargetOnUp()
    {
    }

    private void TargetOnClick()
    {
    }

    private void BulletOnDown()
    {
    }

    private void BulletOnUp()
    {
    }

    private void BulletOnClick()
    {
        // The guide is notified first, then a reload runs in either case.
        if (PlayerData.Instance.GetGuideState())
        {
            GuideBox.Instance.SimulateBulletOnClick();
        }
        PlayerController.Instance.Reload();        
    }

    public void BaoLieCallBack()
    {
        // Equips the first prop type of the purchase bundle and refreshes the icon and count
        // through the property. It then throws three normal burning grenades, whatever prop was
        // equipped.
        int[] propArr = SingletonBase<PayJsonData>.Instance.GetPropTypeArr(PayType.BaoLie);
        PlayerData.Instance.SetPropEquip(propArr[0].ToString());
        propType = (PropType)(propArr[0] - 1);
        propIcon.SetSprite(PropData.Instance.GetIconName(propArr[0]));
        PropCount = PlayerData.Instance.GetPropCount(propType);
        ThrowGrenade(PropType.BurningGrenade_Normal);
    }

    public void ThrowGrenade(PropType propType)
    {
        StartCoroutine(IEThrowGrenade(propType));
    }

    IEnumerator IEThrowGrenade(PropType propType)
    {
        // Three throws: the first happens at once, the next two after 0.5 s and 1 s of scaled
        // time.
        for (int i = 0; i < 3; i++)
        {
            GrenadeManager.Instance.ThrowGrenade(propType);
            yield return new WaitForSeconds(0.5f);
        }
    }

    private void BulletGiftOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);
        // Opens the purchase box for this offer and records an activation analytics event tagged
        // with the current level id.
        PropNotEnoughBox.Instance.Show(PayType.BulletGift, null);
        CollectInfoEvent.SendGiftEvent(CollectInfoEventType.Gift_BulletGift, GiftEventType.Activate, new string[] { "Level", SingletonBase<PlayerData>.Instance.GetCurrentLevelId().ToString() });
    }

    private void BaoLieOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);
        PropNotEnoughBox.Instance.Show(PayType.BaoLie, null);
        CollectInfoEvent.SendGiftEvent(CollectInfoEventType.Gift_BaoLie, GiftEventType.Activate, new string[] { "Level", SingletonBase<PlayerData>.Instance.GetCurrentLevelId().ToString() });
    }

    public void PropOnClick()
    {
        // Nothing happens at zero. Each use also adds one to GameData's usage count.
        if (PropCount > 0)
        {
            AudioManager.Instance.PlaySound(SoundName.Click, 1);
            GameData.Instance.UsePropCount += 1;
            CheckPropType();
        }
    }

    private void CheckPropType()
    {
        // The stored count and the HUD count drop first. If this was the last one, the setter
        // hides the icon and unequips it, while propType still holds the type for the switch
        // below.
        PlayerData.Instance.ReducePropCount(propType, 1);
        PropCount--;
        switch (propType)
        {
            case PropType.HighExplosivegGrenade_Normal:    //高爆手雷
            case PropType.HighExplosivegGrenade_Rare:    //高爆手雷
            case PropType.HighExplosivegGrenade_Epic:    //高爆手雷
            case PropType.HighExplosivegGrenade_Legend:    //高爆手雷
            case PropType.ClusterGrenade_Normal:   //集束手雷
            case PropType.ClusterGrenade_Rare:   //集束手雷
            case PropType.ClusterGrenade_Epic:   //集束手雷
            case PropType.ClusterGrenade_Legend:   //集束手雷
            case PropType.BurningGrenade_Normal:     //燃烧弹
            case PropType.BurningGrenade_Rare:     //燃烧弹
            case PropType.BurningGrenade_Epic:     //燃烧弹
            case PropType.BurningGrenade_Legend:     //燃烧弹
            case PropType.DecelerationGrenade_Normal:    //减速炸弹
            case PropType.DecelerationGrenade_Rare:    //减速炸弹
            case PropType.DecelerationGrenade_Epic:    //减速炸弹
            case PropType.DecelerationGrenade_Legend:    //减速炸弹
                // All grenade variants are handed to GrenadeManager with their exact type.
                GrenadeManager.Instance.ThrowGrenade(propType);
                break;
            case PropType.BloodBag_Normal:    //血包
            case PropType.BloodBag_Rare:    //血包
            case PropType.BloodBag_Epic:    //血包
                ParticleManager.Instance.ShowWorldParticle("FX_jiaxue01", Vector3.zero, Vector3.zero, 3f);
                // PropData is keyed by prop id, hence the +1. The heal is MaxHp times the percent:
                // with MaxHp 200 and 0.25, Hp rises by 50.
                float bloodPercent = PropData.Instance.GetDamagePercent((int)propType + 1);
                GameData.Instance.Hp += (GameData.Instance.MaxHp * bloodPercent);
                float hpRatio = GameData.Instance.Hp / GameData.Instance.MaxHp;
                // Warning effects are hidden once the healed ratio passes the same thresholds
                // HpChange uses to show them.
                if (hpRatio > 0.334f)
                {
                    ParticleManager.Instance.HideGuangLight();
                }
                if (hpRatio > 0.667f)
                {
                    ParticleManager.Instance.HideBanLight();
                }
                break;
            case PropType.MagicBullet_Normal:   //魔法子弹
            case PropType.MagicBullet_Rare:   //魔法子弹
            case PropType.MagicBullet_Epic:   //魔法子弹
                ParticleManager.Instance.ShowMagicBullet();
                // Damage and speed multipliers come from PropData by prop id and are handed to
                // GameData to start the magic bullet effect.
                float damagePercent = PropData.Instance.GetDamagePercent((int)propType + 1);
                float speedPercent = PropData.Instance.GetSpeedPercent((int)propType + 1);
                GameData.Instance.StartMagicBullet(damagePercent, speedPercent);
                break;
        }
    }
}
