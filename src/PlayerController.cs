/*
 * Runs the player: spawns and switches equipped weapons, passes fire, reload and pause input to
 * the current weapon, and applies incoming damage to the shared GameData health. Init must run
 * first, because it subscribes to the pause event, caches the NavMeshAgent and builds the weapon
 * arrays that other methods index. Optional PlusSkill, RecoverySkill and ReduceDamageSkill
 * components on this object gate bonuses, healing and damage reduction; their values are read
 * through each skill's singleton Instance. In Protect missions the NPC follows the current weapon
 * and is reset on rebirth.
 */
using PathologicalGames;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour {

    public static PlayerController Instance;

    private UnityEngine.AI.NavMeshAgent agent;

    /// <summary>
    /// 武器预制体
    /// </summary>
    private Transform[] weaponTranArr;

    /// <summary>
    /// 武器的类
    /// </summary>
    private WeaponBase[] weaponArr;

    /// <summary>
    /// 当前武器的类
    /// </summary>
    private WeaponBase curWeapon;

    /// <summary>
    /// 当前武器角标
    /// </summary>
    private int curWeaponIndex;

    /// <summary>
    /// 摄像机
    /// </summary>
    [HideInInspector]
    public Transform cameraTran;

    private SpawnPool itemPool;

    private bool isLeft;

    private bool moveFlag = false;//true代表移动中

    private void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        GameData.Instance.GamePauseEvent += GamePause;
        agent = transform.GetComponent<UnityEngine.AI.NavMeshAgent>();
        itemPool = PoolManager.Pools["ItemPool"];
        // Weapons are parented to this grandchild, which is also exposed as cameraTran.
        cameraTran = transform.GetChild(0).GetChild(0);
        List<int> weaponIdList = PlayerData.Instance.GetWeaponEquip();
        weaponArr = new WeaponBase[weaponIdList.Count];
        weaponTranArr = new Transform[weaponIdList.Count];
        // Each equipped id spawns its gun prefab from the "ItemPool" pool, hidden. The gun is
        // placed using WeaponData values for its prefab name and gets Init and then SetData. Only
        // slot 0 is shown afterwards, and its ammo and id are copied into GameData for the rest of
        // the game.
        for (int i = 0; i < weaponArr.Length; i++)
        {
            string gunPrefabName = GunData.Instance.GetGunPrefabName(weaponIdList[i]);
            weaponTranArr[i] = itemPool.Spawn(gunPrefabName, cameraTran);
            weaponTranArr[i].gameObject.SetActive(false);
            weaponTranArr[i].localPosition = WeaponData.Instance.GetPosition(gunPrefabName);
            weaponTranArr[i].localEulerAngles = WeaponData.Instance.GetRotation(gunPrefabName);
            weaponTranArr[i].localScale = WeaponData.Instance.GetScale(gunPrefabName);
            weaponArr[i] = weaponTranArr[i].GetComponent<WeaponBase>();
            weaponArr[i].Init();
            weaponArr[i].SetData(weaponIdList[i]);
        }
        curWeaponIndex = 0;
        curWeapon = weaponArr[curWeaponIndex];
        weaponTranArr[curWeaponIndex].gameObject.SetActive(true);
        GameData.Instance.BulletCount = curWeapon.BulletCount;
        GameData.Instance.CurWeaponId = curWeapon.id;
        if (GameData.Instance.missionType == MissionType.Protect)
        {
            //设置NPC数据
            NpcController.Instance.SetCurWeapon(curWeapon);
        }
    }

    /// <summary>
    /// Each amulet query returns 0 when the matching skill component is missing from this object.
    /// </summary>
    public float UseAmuletWeaponPropertyAddDamage(int weaponId)
    {
        if (GetComponent<PlusSkill>() != null)
        {
            return PlusSkill.Instance.UseWeaponAddDamage(weaponId);
        }
        return 0;
    }
    public float UseAmuletHpPropertyAddDamage()
    {
        if (GetComponent<PlusSkill>() != null)
        {
            return PlusSkill.Instance.HpAddDamage();
        }
        return 0;
    }
    public float UseAmuletShotHeadPropertyAddDamage()
    {
        if (GetComponent<PlusSkill>() != null)
        {
            return PlusSkill.Instance.ShotHeadPlusPercent;
        }
        return 0;
    }
    public void UseAmuletKillZombiePropptyAddHp()
    {
        if (GetComponent<RecoverySkill>() != null)
        {
            RecoverySkill.Instance.AddHpByKillZombie();
        }
    }
    public void UseAmuletAttackZombiePropptyAddHp()
    {
        if (GetComponent<RecoverySkill>() != null)
        {
            RecoverySkill.Instance.AttackZombieAddHp();
        }
    }

    /// <summary>
    /// 初始化，设置NPC位置
    /// </summary>
    public void InitPosAngle(Vector3 pos, Vector3 angle)
    {
        // The agent is turned off so the transform can be placed directly; the Move methods turn
        // it back on.
        agent.enabled = false;
        transform.position = pos;
        transform.eulerAngles = angle;
    }
    /// <summary>
    /// NPC移动到安全点避开僵尸
    /// </summary>
    public void MoveToSafePoint(Vector3 pos)
    {
        agent.enabled = true;
        agent.SetDestination(pos);
    }
    /// <summary>
    /// 护送：玩家和npc移动到僵尸出生口，继续护送
    /// </summary>
    public void MoveToPos(Vector3 pos)
    {
        // Unlike MoveToSafePoint, this sets moveFlag, so arrival triggers zombie activation in
        // Update.
        agent.enabled = true;
        agent.SetDestination(pos);
        moveFlag = true;

    }
    private void Update()
    {
        // Within 2.5 units of the destination, the flag is cleared before activating zombies, so
        // ActiveZombie runs once per MoveToPos call.
        if (moveFlag &&
            Vector3.Distance(agent.destination, transform.position) <= 2.5f)
        {
            moveFlag = false;
            ZombieManager.Instance.ActiveZombie();
        }
    }

    /// <summary>
    /// 射击按下
    /// </summary>
    public void FireOnDown()
    {
        curWeapon.FireOnDown();
    }

    /// <summary>
    /// 射击抬起
    /// </summary>
    public void FireOnUp()
    {
        curWeapon.FireOnUp();
    }

    public void BeAttack(float damage)
    {
        if (GameData.Instance.IsGameEnd)
        {
            return;
        }
        //减免护盾
        ReduceDamageSkill reduceHurt = GetComponent<ReduceDamageSkill>();
        if (reduceHurt != null)
        {
            // Reductions stack as multipliers. For example, with 100 damage, a permanent 0.1 and a
            // 0.2 for high health, 100 becomes 90 and then 72. Health exactly at 70% of MaxHp uses
            // the low-health percentage.
            damage -= damage * ReduceDamageSkill.Instance.ForeverReduceDamagePercent;
            if (GameData.Instance.Hp > (GameData.Instance.MaxHp * 0.7f))
            {
                damage -= damage * ReduceDamageSkill.Instance.HpMore70ReduceDamagePercent;
            }
            else
            {
                damage -= damage * ReduceDamageSkill.Instance.HpLess70ReduceDamagePercent;
            }
        }

        GameData.Instance.Hp -= damage;//GameData减去生命值

        // Hp at or below zero ends the game as a loss; the hit particle plays either way.
        if (GameData.Instance.Hp > 0)
        {
        }
        else
        {
            //游戏结束
            GameManager.Instance.GameEnd(false);
        }
        //粒子效果
        ParticleManager.Instance.ShowWorldParticle("FX_BOSS_shouji01", Vector3.zero, Vector3.zero, 2);
    }

    /// <summary>
    /// 僵尸跳跃玩家时，玩家的受伤反应 玩家受伤
    /// </summary>
    /// <param name="damage">伤害</param>
    /// <param name="attackBlend">利爪类型</param>
    /// <param name="particleName">血液粒子</param>
    public void BeAttack(float damage, float attackBlend, string particleName)
    {
        if (GameData.Instance.IsGameEnd)
        {
            return;
        }
        // attackBlend 0 means a hit from the left. The side is kept for the later death animation.
        isLeft = attackBlend == 0;
        //减少生命值
        GameData.Instance.Hp -= damage;
        // A claw hit restarts RecoverySkill's no-damage timer, pausing health regeneration for
        // three seconds.
        RecoverySkill rc = GetComponent<RecoverySkill>();
        if (rc!=null)
        {
            rc.Reset();
        }
        if (GameData.Instance.Hp > 0)
        {
            EffectManager.Instance.HurtEffect(isLeft);
        }
        else
        {
            GameManager.Instance.GameEnd(false);
        }
        ParticleManager.Instance.ShowBlood(particleName, isLeft);//添加血条
    }

    public void Exchange()
    {
        // Switching toggles between slots 0 and 1 and does nothing when only one weapon is
        // equipped.
        if (weaponArr.Length == 1)
        {
            return;
        }
        curWeapon.Exchange();
        weaponTranArr[curWeaponIndex].gameObject.SetActive(false);
        curWeaponIndex = curWeaponIndex == 0 ? 1 : 0;
        curWeapon = weaponArr[curWeaponIndex];
        weaponTranArr[curWeaponIndex].gameObject.SetActive(true);
        GameData.Instance.BulletCount = curWeapon.BulletCount;
        GameData.Instance.CurWeaponId = curWeapon.id;
        if (GameData.Instance.missionType == MissionType.Protect)
        {
            //设置NPC数据
            NpcController.Instance.SetCurWeapon(curWeapon);
        }
    }

    public void Reload()
    {
        // A full magazine skips the reload.
        if (curWeapon.BulletCount == curWeapon.MaxBulletCount)
        {
            return;
        }
        curWeapon.Reload();
    }

    private void Run()
    {
        curWeapon.Run();
    }

    public void Reborn()
    {
        weaponTranArr[curWeaponIndex].gameObject.SetActive(true);
        EffectManager.Instance.Reborn();
        // In Protect missions the NPC's health is restored; otherwise the player's GameData health
        // is restored.
        if (GameData.Instance.missionType == MissionType.Protect)
        {
            NpcController.Instance.Reborn();
        }
        else
        {
            GameData.Instance.Hp = GameData.Instance.MaxHp;
        }
    }
    public void Dead()
    {
        weaponTranArr[curWeaponIndex].gameObject.SetActive(false);
        // Uses the side from the last clawing BeAttack, which is false until such a hit occurs.
        EffectManager.Instance.DeadEffect(isLeft);
    }

    public void GameEnd()
    {
        // A held trigger is released first so the weapon stops firing.
        if (curWeapon.isFireDown)
        {
            curWeapon.FireOnUp();
        }
        int leftBulletCount = 0;
        // Unused ammo from every equipped weapon is added back to the player's bullet stock.
        for (int i = 0; i < weaponArr.Length; i++)
        {
            leftBulletCount += weaponArr[i].BulletCount;
        }
        PlayerData.Instance.AddPropCount(PropType.Bullet, leftBulletCount);
    }

    private void GamePause(bool isPause)
    {
        if (isPause)
        {
            curWeapon.OnPause();
        }
        else
        {
            curWeapon.OnResume();
        }
    }

}
