/*
 * Holds the state of one round as a single shared instance: player health, ammo, current weapon,
 * mission progress, pause and end flags, the timed magic-bullet boost, and the statistics that
 * scoring and achievements read. The setters for pause, health, bullets, weapon and mission count
 * pass the new value to their subscribed callback, so other code reacts by subscribing rather than
 * polling. Init resets the round and applies the equipped amulet's bonuses to skill components on
 * the player. OnUpdate advances the mission timers and the boost each frame, and Clear drops the
 * subscribers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameData : SingletonBase<GameData>
{
    /// <summary>
    /// Subscribers are plain delegate fields. Clear sets all seven to null, and each setter below
    /// skips its call while its field is null.
    /// </summary>
    public Action<bool> GamePauseEvent;
    public Action<float> HpChangeEvent;//血量改变后的回调
    public Action<int> BulletCountChangeEvent;//子弹改变的回调
    public Action<int> MissionCountChangeEvent;//任务目标改变后回调
    public Action<int> WeaponExchangeEvent;//切换武器回调
    public Action<int> AchievementChangeEvent;//成就更新事件

    public Action<int> DailyChangeEvent;//日常任务更新事件


    private bool isPause;
    private bool isWin;
    private bool isGameEnd;

    private float maxHp;
    private float hp;

    private int bulletCount;//当前子弹数量
    private int curWeaponId;//当前武器的id


    private int missionCount;//目标(时间或物体血量)

    private int attackCount;//攻击次数

    private int perfectCount;//连续进行的完美击杀次数
    private float passTime;//通关时间

    /// <summary>
    /// Seconds left for Stick and Protect missions. OnUpdate subtracts each frame's delta from it
    /// and nothing clamps it, so it can drop below zero.
    /// </summary>
    public float missionTime;
    public MissionType missionType;
    public ScoreType scoreType;

    /// <summary>
    /// Written by StartMagicBullet. magicBulletDamageTime is the remaining duration, and OnUpdate
    /// counts it down until it reaches zero or less.
    /// </summary>
    public float magicBulletDamagePercent;
    public float magicBulletDamageTime;
    public bool isMagicBullet;


    //统计数据
    private int killCount;
    /// <summary>
    /// Kills per zombie type, filled lazily by AddKillCount. It is kept apart from killCount, which
    /// callers raise themselves through KillCount.
    /// </summary>
    private Dictionary<ZombieType, int> killCountDict = new Dictionary<ZombieType, int>();
    private int headShootCount;
    private int useBulletCount;
    private int usePropCount;


    public bool IsPause
    {
        get
        {
            return isPause;
        }

        set
        {
            isPause = value;

            if(GamePauseEvent != null)
            {
                GamePauseEvent(value);
            }
        }
    }

    public bool IsWin
    {
        get
        {
            return isWin;
        }

        set
        {
            isWin = value;
        }
    }

    public bool IsGameEnd
    {
        get
        {
            return isGameEnd;
        }

        set
        {
            isGameEnd = value;
        }
    }

    public float MaxHp
    {
        get
        {
            return maxHp;
        }

        set
        {
            maxHp = value;
        }
    }

    public float Hp
    {
        get
        {
            return hp;
        }
        // Only the upper bound is clamped: 120 with MaxHp 100 stores 100, while a negative value
        // is stored as given. The callback receives the stored value, not the requested one.
        set
        {
            if (value > MaxHp)
            {
                hp = MaxHp;
            }
            else
            {
                hp = value;
            }                        
            if(HpChangeEvent!=null)
            {
                HpChangeEvent(hp);
            }          
            
        }
    }

    public int BulletCount
    {
        get
        {
            return bulletCount;
        }

        set
        {
            bulletCount = value;

            if(BulletCountChangeEvent!=null)
            {
                BulletCountChangeEvent(value);
            }
        }
    }

    public int CurWeaponId
    {
        get
        {
            return curWeaponId;
        }

        set
        {
            curWeaponId = value;

            if (WeaponExchangeEvent != null)
            {
                WeaponExchangeEvent(value);
            }
        }
    }

    public int MissionCount
    {
        get
        {
            return missionCount;
        }

        set
        {
            missionCount = value;

            if(MissionCountChangeEvent!=null)
            {
                MissionCountChangeEvent(value);
            }
        }
    }

    public int AttackCount
    {
        get
        {
            return attackCount;
        }

        set
        {
            attackCount = value;
        }
    }

    public int PerfectCount
    {
        get
        {
            return perfectCount;
        }

        set
        {
            perfectCount = value;
        }
    }

    public float PassTime
    {
        get
        {
            return passTime;
        }

        set
        {
            passTime = value;
        }
    }

    /// <summary>
    /// Overwrites rather than extends. A second call while the boost is active restarts the timer
    /// at damageTime and replaces the percent.
    /// </summary>
    public void StartMagicBullet(float damagePercent,float damageTime)
    {
        isMagicBullet = true;
        magicBulletDamagePercent = damagePercent;
        magicBulletDamageTime = damageTime;
    }

    public int KillCount
    {
        get
        {
            return killCount;
        }

        set
        {
            killCount = value;
        }
    }

    /// <summary>
    /// Creates the entry at zero on the first kill of a type, so the increment never meets a
    /// missing key. KillCount is not changed here.
    /// </summary>
    public void AddKillCount(ZombieType zombieType)
    {
        if(!killCountDict.ContainsKey(zombieType))
        {
            killCountDict.Add(zombieType, 0);
        }
        killCountDict[zombieType]++;
    }

    /// <summary>
    /// Types not passed to AddKillCount since the last Init read as 0.
    /// </summary>
    public int GetKillCount(ZombieType zombieType)
    {
        if (killCountDict.ContainsKey(zombieType))
        {
            return killCountDict[zombieType];
        }
        return 0;
    }


    public int HeadShootCount
    {
        get
        {
            return headShootCount;
        }

        set
        {
            headShootCount = value;
        }
    }

    public int UseBulletCount
    {
        get
        {
            return useBulletCount;
        }

        set
        {
            useBulletCount = value;
        }
    }

    public int UsePropCount
    {
        get
        {
            return usePropCount;
        }

        set
        {
            usePropCount = value;
        }
    }

    /// <summary>
    /// MaxHp is set before Hp because the Hp setter clamps to MaxHp; in the reverse order Hp would
    /// be clamped to the previous MaxHp. Setting through the properties also fires HpChangeEvent
    /// with 100 and GamePauseEvent with false to any subscriber already attached.
    /// </summary>
    public void Init()
    {
        MaxHp = 100;
        Hp = MaxHp;
        
        IsPause = false;
        IsWin = false;
        IsGameEnd = false;
        AttackCount = 0;
        PerfectCount = 0;
        // The amulet setup adds components to PlayerController.Instance's game object.
        // GameManager.Start loads the PlayerController prefab before it calls Init.
        InitAmulet();//初始化护符属性

        //统计相关数据
        KillCount = 0;
        HeadShootCount = 0;
        UseBulletCount = 0;
        UsePropCount = 0;
        // Mission type, mission time, bullets, weapon id and magic-bullet fields are not reset
        // here.
        killCountDict.Clear();        
        PassTime = 0;
    }

    public void OnUpdate(float deltaTime)
    {
        // Stick and Protect count down and publish the rounded remainder every frame, so 9.6
        // seconds left gives MissionCount 10. Beat instead accumulates PassTime, which scoring
        // later compares with a target time. Other mission types change neither value. With a
        // paused delta of 0 the values hold still, but MissionCount is still reassigned and its
        // callback fires.
        switch(missionType)
        {
            case MissionType.Stick:
            case MissionType.Protect:
                missionTime -= deltaTime;
                MissionCount = Mathf.RoundToInt(missionTime);
                break;

            case MissionType.Beat:
                PassTime += deltaTime;
                break;
        }

                        
        // The boost runs down whatever the mission type. Once the remaining time reaches zero or
        // less, the flag is cleared and the effect hidden, so the ending runs only once per
        // StartMagicBullet.
        if(isMagicBullet)
        {
            magicBulletDamageTime -= deltaTime;
            if(magicBulletDamageTime<=0)
            {
                isMagicBullet = false;//结束魔法弹                
                ParticleManager.Instance.HideMagicBullet();
            }
        }
    }

    /// <summary>
    /// Init does not call this, so subscribers stay attached across a reset unless Clear is called
    /// separately.
    /// </summary>
    public void Clear()
    {
        GamePauseEvent = null;
        HpChangeEvent = null;//血量改变后的回调
        BulletCountChangeEvent = null;//子弹改变的回调
        MissionCountChangeEvent = null;//任务目标改变后回调
        WeaponExchangeEvent = null;//切换武器回调
        AchievementChangeEvent = null;//成就更新事件

        DailyChangeEvent = null;//日常任务更新事件
    }

    //初始化护符加成的属性
    private void InitAmulet()
    {
        // Nothing is applied when no amulet is equipped. Each of the three groups first adds its
        // skill component to the player, then applies every listed effect id in order. A null id
        // array skips that group, component included.
        Amulet cur_amulet = PlayerData.Instance.GetCurrentEquipAmulet();

        if(cur_amulet !=null)
        {
            //恢复类
            if(cur_amulet.recoveryId!=null)
            {
                PlayerController.Instance.gameObject.AddComponent<RecoverySkill>();
                for (int i = 0; i < cur_amulet.recoveryId.Length; i++)
                {
                    SetRecoveryKillValue(cur_amulet.recoveryId[i]);
                }
            }

            if (cur_amulet.defenseId != null)
            {
                PlayerController.Instance.gameObject.AddComponent<ReduceDamageSkill>();
                for(int i = 0;i<cur_amulet.defenseId.Length;i++)
                {
                    SetReduceSkillValue(cur_amulet.defenseId[i]);
                }
            }

            if (cur_amulet.plusId != null)
            {
                PlayerController.Instance.gameObject.AddComponent<PlusSkill>();
                for(int i = 0;i<cur_amulet.plusId.Length;i++)
                {
                    SetPlusSkillValue(cur_amulet.plusId[i]);
                }
            }
        }
    }

    /// <summary>
    /// The id is looked up in the recovery table for both its property kind and its value. Values
    /// add onto the skill field, so two ids of the same kind stack: 0.05 and 0.1 raise it by 0.15.
    /// Kinds not listed in the switch are ignored.
    /// </summary>
    private void SetRecoveryKillValue(int id)
    {
        AmuletFunProperty property = AmuletRecoveryData.Instance.GetAmuletFunProperty(id);
        switch (property)
        {
            case AmuletFunProperty.AddBloodUpperLimit:
                RecoverySkill.Instance.AddMaxHpPercent += AmuletRecoveryData.Instance.GetEffectValue(id);
                break;
            case AmuletFunProperty.NoHurtAddBlood:
                RecoverySkill.Instance.AddHpPercentOneSecond += AmuletRecoveryData.Instance.GetEffectValue(id);
                break;
            case AmuletFunProperty.KillZombieAddBlood:
                RecoverySkill.Instance.KillZombieaddHpPercent += AmuletRecoveryData.Instance.GetEffectValue(id);
                break;
            case AmuletFunProperty.AttackZombieAddBlood:
                RecoverySkill.Instance.AttackZombieaddHpPercent += AmuletRecoveryData.Instance.GetEffectValue(id);
                break;
        }
    }

    /// <summary>
    /// Uses the same lookup-and-add pattern against the defense table. Only the three
    /// damage-reduction kinds are applied, and any other kind returned for the id does nothing.
    /// </summary>
    private void SetReduceSkillValue(int id)
    {
        AmuletFunProperty property = AmuletDefenseData.Instance.GetAmuletFunProperty(id);
        switch (property)
        {
            case AmuletFunProperty.ForeverReduceDamage:
                ReduceDamageSkill.Instance.ForeverReduceDamagePercent += AmuletDefenseData.Instance.GetEffectValue(id);
                break;
            case AmuletFunProperty.BloodLessThan70ReduceDamage:
                ReduceDamageSkill.Instance.HpLess70ReduceDamagePercent += AmuletDefenseData.Instance.GetEffectValue(id);
                break;
            case AmuletFunProperty.BloodMoreThan70ReduceDamage:
                ReduceDamageSkill.Instance.HpMore70ReduceDamagePercent += AmuletDefenseData.Instance.GetEffectValue(id);
                break;

        }
    }

    /// <summary>
    /// The property kind and the effect value both come from the table of this group.
    /// </summary>
    private void SetPlusSkillValue(int id)
    {
        AmuletFunProperty property = AmuletPlusData.Instance.GetAmuletFunProperty(id);
        // Eleven kinds map onto PlusSkill fields. Any other kind returned for the id does nothing,
        // and repeated kinds stack by addition.
        switch (property)
        {
            case AmuletFunProperty.UseHandGunAddDamage:
                PlusSkill.Instance.UseHandGunPlusPercent += AmuletPlusData.Instance.GetEffectValue(id);
                break;
            case AmuletFunProperty.UseMachineGunAddDamage:
                PlusSkill.Instance.UseMachineGunPlusPercent += AmuletPlusData.Instance.GetEffectValue(id);
                break;
            case AmuletFunProperty.UseShotGunAddDamage:
                PlusSkill.Instance.UseShotGunPlusPercent += AmuletPlusData.Instance.GetEffectValue(id);
                break;
            case AmuletFunProperty.UseSubmachineGunAddDamage:
                PlusSkill.Instance.UseSubMachineGunPlusPercent += AmuletPlusData.Instance.GetEffectValue(id);
                break;
            case AmuletFunProperty.UseAssualtRifleAddDamage:
                PlusSkill.Instance.UseAssualtRifleAddDamage += AmuletPlusData.Instance.GetEffectValue(id);
                break;
            case AmuletFunProperty.AttackSmallEnemyAddDamage:
                PlusSkill.Instance.AttackSmallZombiePlusPercent += AmuletPlusData.Instance.GetEffectValue(id);
                break;
            case AmuletFunProperty.AttackMidEnemyAddDamage:
                PlusSkill.Instance.AttackMidZombiePlusPercent += AmuletPlusData.Instance.GetEffectValue(id);
                break;
            case AmuletFunProperty.AttackBigEnemyAddDamage:
                PlusSkill.Instance.AttackBigZombiePlusPercent += AmuletPlusData.Instance.GetEffectValue(id);
                break;
            case AmuletFunProperty.FullBloodAddDamage:
                PlusSkill.Instance.FullHpPlusPercent += AmuletPlusData.Instance.GetEffectValue(id);
                break;
            case AmuletFunProperty.BloodLessThan70AddDamage:
                PlusSkill.Instance.HpLess70PlusPercent += AmuletPlusData.Instance.GetEffectValue(id);
                break;
            case AmuletFunProperty.HeadShotAddDamage:
                PlusSkill.Instance.ShotHeadPlusPercent += AmuletPlusData.Instance.GetEffectValue(id);
                break;

        }
    }
}
