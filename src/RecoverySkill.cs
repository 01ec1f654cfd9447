/*
 * Heals the player through GameData. It regenerates once three seconds pass without a claw hit,
 * heals on hitting or killing a zombie, and raises MaxHp once per Init. PlayerController calls
 * Reset on each claw hit to restart the wait, and calls the hit and kill methods only when this
 * component is on the player.
 */
using UnityEngine;

public class RecoverySkill : SingletonMonoBehaviour<RecoverySkill>
{
    private float addMaxHpPercent;//开局增加血量上限百分比
    public float AddMaxHpPercent
    {
        get
        {
            return addMaxHpPercent;
        }

        set
        {
            addMaxHpPercent = value;
        }
    }

    private float addHpPercentOneSecond = 0;//每秒增加血量的百分比
    public float AddHpPercentOneSecond
    {
        get
        {
            return addHpPercentOneSecond;
        }

        set
        {
            addHpPercentOneSecond = value;
        }
    }

    private float attackZombieaddHpPercent = 0;//命中僵尸增加血量百分比
    public float AttackZombieaddHpPercent
    {
        get
        {
            return attackZombieaddHpPercent;
        }

        set
        {
            attackZombieaddHpPercent = value;
        }
    }

    private float killZombieaddHpPercent = 0;//击杀僵尸增加血量百分比
    public float KillZombieaddHpPercent
    {
        get
        {
            return killZombieaddHpPercent;
        }

        set
        {
            killZombieaddHpPercent = value;
        }
    }

    private const float NoHurtTime = 3f;
    private float currentHp;
    private bool checkAddHp = true;
    private float checkTempTime = NoHurtTime;
    private void Start()
    {
        Init();
    }

    public void Init()
    {
        checkTempTime = NoHurtTime;
        checkAddHp = false;
        currentHp = GameData.Instance.Hp;
        // Raises the cap by the percentage each time Init runs; for example, MaxHp 100 with 0.2
        // becomes 120. Current Hp is not raised.
        GameData.Instance.MaxHp += GameData.Instance.MaxHp * addMaxHpPercent;
    }

    private void Update()
    {
        // The timer counts down from three seconds. Once it reaches zero, healing runs every frame
        // until the next Reset.
        if (checkTempTime <= 0)
        {
            checkAddHp = true;
        }
        else
        {
            checkTempTime -= Time.deltaTime;
        }
        if (checkAddHp)
        {
            AddHpThreeSecondNoHurt(Time.deltaTime);
        }
    }

    public void Reset()
    {
        checkTempTime = NoHurtTime;
        checkAddHp = false;
        currentHp = GameData.Instance.Hp;
    }

    /// <summary>
    /// 3秒没受伤回血
    /// </summary>
    public void AddHpThreeSecondNoHurt(float deltaTime)
    {
        // Healing scales with current Hp and frame time. For example, Hp 50 at a rate of 0.02
        // gains about 1 per second.
        GameData.Instance.Hp += GameData.Instance.Hp * addHpPercentOneSecond*deltaTime;
    }
    /// <summary>
    /// 击杀僵尸回血
    /// </summary>
    public void AddHpByKillZombie()
    {
        // Adds a fraction of current Hp, so lower health heals less per kill.
        GameData.Instance.Hp += GameData.Instance.Hp * killZombieaddHpPercent;
    }

    /// <summary>
    /// 攻击僵尸回血
    /// </summary>
    public void AttackZombieAddHp()
    {
        GameData.Instance.Hp += GameData.Instance.Hp * AttackZombieaddHpPercent;
    }
}
