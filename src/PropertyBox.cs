/*
 * Shows the player's bullet, jewel and coin counts and refills bullets over real time. Init reads
 * the counts and subscribes to PlayerData's change events, whose handlers tween the shown numbers,
 * then starts the refill. InitBulletRecover credits the whole refill periods that have passed
 * since the start time stored in PlayerData, and runs a one-second countdown for the rest; it runs
 * again when the app resumes. The add buttons open ShopBox on the matching tab.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class PropertyBox : UIBoxBase
{
    public static PropertyBox Instance;

    public EasyFontTextMesh bulletCountText;
    public EasyFontTextMesh jewelCountText;
    public EasyFontTextMesh coinCountText;

    //表示当前显示的属性数量，为了动态显示数字不同步问题，不作为逻辑数据使用。
    private int bulletCount;
    private int jewelCount;
    private int coinCount;

    //倒计时剩余的时间
    private int countDownTime;
    //回复一点恢复需要多少秒
    private int recoverTime = 60;
    //每次恢复多少点
    private int addStrengthEachTime = 10;
    //恢复体力达到此值会停止回复
    private int strengthRecoverLimit = 600;

    public override void Init()
    {
        base.Init();
        Instance = this;
        bulletCount = PlayerData.Instance.GetPropCount(PropType.Bullet);
        jewelCount = PlayerData.Instance.GetPropCount(PropType.Jewel);
        coinCount = PlayerData.Instance.GetPropCount(PropType.Coin);

        bulletCountText.text = bulletCount.ToString();
        jewelCountText.text = jewelCount.ToString();
        coinCountText.text = coinCount.ToString();
        PlayerData.Instance.BulletChangeEvent += ChangeBulletCount;
        PlayerData.Instance.JewelChangeEvent += ChangeJewelCount;
        PlayerData.Instance.CoinChangeEvent += ChangeCoinCount;

        InitBulletRecover();
    }

    /// <summary>
    /// Removes the handlers added in Init, so PlayerData stops calling into a destroyed box.
    /// </summary>
    private void OnDestroy()
    {
        PlayerData.Instance.BulletChangeEvent -= ChangeBulletCount;
        PlayerData.Instance.JewelChangeEvent -= ChangeJewelCount;
        PlayerData.Instance.CoinChangeEvent -= ChangeCoinCount;
    }

    private void InitBulletRecover()
    {
        //初始化玩家子弹恢复开始时间
        if (PlayerData.Instance.GetBulletRecoverLT() < 500)
        {
            // A stored start below 500 ticks counts as never set, so the refill period starts now.
            PlayerData.Instance.SetBulletRecoverLT(DateTime.Now.Ticks);
        }

        //玩家记录恢复开始时间到现在
        long secondCount = SystemTicksToSecond(DateTime.Now.Ticks - PlayerData.Instance.GetBulletRecoverLT());
        // Ticks become whole seconds by integer division at 10,000,000 ticks per second, so
        // anything under a second gives 0.
        if (secondCount <= 0)
        {
            //如果没到一秒，倒计时开始
            countDownTime = recoverTime;
            PlayerData.Instance.SetBulletRecoverLT(DateTime.Now.Ticks);
        }
        else if (secondCount > recoverTime)
        {
            //如果大于一轮计时周期
            long recoverCount = secondCount / recoverTime;
            // Example: 150 s elapsed gives 2 periods and 30 s left over; 20 bullets are added, the
            // start moves to 30 s ago, and the countdown resumes at 30.
            int second = (int)(secondCount % recoverTime);
            //检查玩家子弹数，如果还可以继续恢复子弹，就增加
            if (PlayerData.Instance.GetPropCount(PropType.Bullet) < strengthRecoverLimit)
            {
                // If the grant would pass the limit, for example 590 + 20, the count is set to
                // exactly 600.
                if (PlayerData.Instance.GetPropCount(PropType.Bullet) + recoverCount * addStrengthEachTime > strengthRecoverLimit)
                {
                    PlayerData.Instance.SetPropCount(PropType.Bullet, strengthRecoverLimit);
                }
                else
                {
                    PlayerData.Instance.AddPropCount(PropType.Bullet, (int)(recoverCount * addStrengthEachTime));
                }
            }
            // Keeping the leftover seconds in the start time makes the next check count from the
            // same point in the period.
            long currentTicks = DateTime.Now.Ticks - SystemSecondToTicks(second);
            PlayerData.Instance.SetBulletRecoverLT(currentTicks);
            countDownTime = recoverTime - second;
        }
        else
        {
            //如果没到一轮计时周期，继续倒计时
            countDownTime = (int)(recoverTime - secondCount);
        }

        // Exactly 60 s elapsed falls into the last branch with a countdown of 0, so the first tick
        // adds bullets. The timer runs only below the limit, and IsInvoking prevents a second
        // repeating call when this runs again on resume.
        if (PlayerData.Instance.GetPropCount(PropType.Bullet) >= strengthRecoverLimit)
        {
            CancelInvoke("BulletRecoverCountDown");
        }
        else if(!IsInvoking("BulletRecoverCountDown"))
        {
            InvokeRepeating("BulletRecoverCountDown", 0, 1);
        }
    }

    private void BulletRecoverCountDown()
    {
        // Runs once per second; at zero it adds 10 bullets unless the count is at the limit, then
        // restarts the period with a new start time.
        countDownTime--;
        if (countDownTime <= 0)
        {
            if (PlayerData.Instance.GetPropCount(PropType.Bullet) < strengthRecoverLimit)
            {
                PlayerData.Instance.AddPropCount(PropType.Bullet, addStrengthEachTime);
            }
            countDownTime = recoverTime;
            PlayerData.Instance.SetBulletRecoverLT(DateTime.Now.Ticks);
        }
    }

    private long SystemTicksToSecond(long tick)
    {
        return tick / 10000000;
    }

    private long SystemSecondToTicks(long second)
    {
        return second * 10000000;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // On resume (pauseStatus false), the time spent away is credited.
        if (!pauseStatus)
        {
            InitBulletRecover();
        }
    }

    /// <summary>
    /// Moves the box and all its descendants to the layer number set for the given box type; other
    /// types leave the layer unchanged.
    /// </summary>
    public void ChangeLayer(UIBoxType type)
    {
        switch(type)
        {
            case UIBoxType.HomeBox:
                ChangeLayer(transform, 5);
                break;
            case UIBoxType.PackageBox:
            case UIBoxType.MissionBox:
            case UIBoxType.LevelBox:
            case UIBoxType.SettingBox:
                ChangeLayer(transform, 9);
                break;
            case UIBoxType.LevelInfoBox:
                ChangeLayer(transform, 10);
                break;
            case UIBoxType.WeaponBox:
            case UIBoxType.UpgradeBox:
                ChangeLayer(transform, 11);
                break;
            case UIBoxType.ShopBox:
                ChangeLayer(transform, 12);
                break;
        }
    }

    private void ChangeLayer(Transform parentTran, int layer)
    {
        parentTran.gameObject.layer = layer;
        for(int i = 0; i < parentTran.childCount; i++)
        {
            ChangeLayer(parentTran.GetChild(i), layer);
        }
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    private void ChangeBulletCount(int count)
    {
        // Tweens the shown number from its current displayed value to the new count over 0.4 s,
        // updating the text each frame.
        DG.Tweening.DOTween.To(() => { return bulletCount; }, x =>{bulletCount = x;}, count, 0.4f).OnUpdate(()=> 
        {
            bulletCountText.text = bulletCount.ToString();
        });
    }

    private void ChangeJewelCount(int count)
    {
        DG.Tweening.DOTween.To(() => { return jewelCount; }, x => { jewelCount = x; }, count, 0.4f).OnUpdate(() =>
        {
            jewelCountText.text = jewelCount.ToString();
        });
    }

    private void ChangeCoinCount(int count)
    {
        DG.Tweening.DOTween.To(() => { return coinCount; }, x => { coinCount = x; }, count, 0.4f).OnUpdate(() =>
        {
            coinCountText.text = coinCount.ToString();
        });
    }

    public void BackOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        UIManager.Instance.Back();
    }

    public void AddCoinOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        // The tab is chosen before Show. ShopBox is shown only if it is not already current.
        ShopBox.Instance.ChangeTab((int)ShopType.Coin);
        if(UIManager.Instance.CurrentUIBoxType != UIBoxType.ShopBox)
        {
            UIManager.Instance.Show(UIBoxType.ShopBox);
        }
    }

    public void AddJewelOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        ShopBox.Instance.ChangeTab((int)ShopType.Jewel);
        if (UIManager.Instance.CurrentUIBoxType != UIBoxType.ShopBox)
        {
            UIManager.Instance.Show(UIBoxType.ShopBox);
        }
    }

    public void AddBulletOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        ShopBox.Instance.ChangeTab((int)ShopType.Bullet);
        if (UIManager.Instance.CurrentUIBoxType != UIBoxType.ShopBox)
        {
            UIManager.Instance.Show(UIBoxType.ShopBox);
        }
    }
}
