/*
 * Drives an escort NPC that shoots zombies on its own. Zombies whose "Body" collider enters its
 * trigger are queued. Each unpaused Update takes the first queued zombie that is still active and
 * alive, turns to face it and fires on a 2.5 second cooldown. BeAttack moves the NPC from Normal
 * to Weak to Dead, and death ends the game as a loss. Init must run before Update, and
 * SetCurWeapon supplies the damage dealt.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// npc控制器
/// </summary>
public class NpcController : MonoBehaviour {

    public static NpcController Instance;

    private NpcAnimatorManager npcAnimManager;

    private List<ZombieItem> zombieList;

    private float damage;

    /// <summary>
    /// 射击冷却时间
    /// </summary>
    private float coolTime;

    private float coolTimeCount;

    private float hp;

    public float Hp
    {
        get
        {
            return hp;
        }
        set
        {
            hp = value;
        }
    }

    private float MaxHp;

    private float halfHp;

    private WeaponBase curWeapon;

    /// <summary>
    /// 射击方向
    /// </summary>
    public Transform targetTran;

    private Transform zombieTran;

    private NpcState npcState;
    protected RaycastHit hit;
    protected ZombieCollider zombieCollider;

    /// <summary>
    /// Layer mask passed to the Fire raycast.
    /// </summary>
    private int layerMask = 98304;

    private void Awake()
    {
        Instance = this;
    }
    public void Init()
    {
        npcAnimManager = transform.GetComponent<NpcAnimatorManager>();
        npcAnimManager.Init();
        zombieList = new List<ZombieItem>();
        coolTime = 2.5f;
        coolTimeCount = 0;
        MaxHp = 100;
        Hp = MaxHp;
        // The Weak threshold is half of the current Hp at the time it is set, so SetData moves it
        // as well.
        halfHp = Hp/2;
        npcState = NpcState.Normal;
    }

    public void SetData(float hp)
    {
        Hp = hp;
        halfHp = Hp/2;
    }

    /// <summary>
    /// 设置玩家使用的武器
    /// </summary>
    /// <param name="curWeapon"></param>
    public void SetCurWeapon(WeaponBase curWeapon)
    {
        this.curWeapon = curWeapon;
        // The NPC deals a third of the player's weapon damage; for example, a weapon damage of 30
        // gives 10 per shot.
        damage = curWeapon.damage/3;
    }
    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update()
    {
        if (GameData.Instance.IsPause || npcState == NpcState.Dead)
        {
            return;
        }
        zombieTran = GetTarget();
        if (zombieTran == null)
        {
            return;
        }
        transform.LookAt(zombieTran);
        // The counter starts at 0, so the NPC fires on the first frame it has a target and then
        // every 2.5 seconds while a target remains.
        if (coolTimeCount > 0)
        {
            coolTimeCount -= Time.deltaTime;
        }
        else
        {
            coolTimeCount = coolTime;
            Fire();
        }
    }

    private Transform GetTarget()
    {
        // Inactive or dead zombies are dropped from the front of the queue until a valid one is
        // found. The list stays in arrival order, so the NPC keeps its target until that target
        // dies.
        while (zombieList.Count > 0)
        {
            if (zombieList[0].gameObject.activeInHierarchy &&
                zombieList[0].state != ZombieState.Dead)
            {
                return zombieList[0].transform;
            }
            else
            {
                zombieList.RemoveAt(0);
            }
        }
        return null;
    }

    private void OnTriggerEnter(Collider collider)
    {
        // Only the collider named "Body" queues a zombie, so a head collider entering does not add
        // the same zombie again.
        if (collider.tag.CompareTo("Zombie") == 0 &&
            collider.name.CompareTo("Body") == 0)
        {
            zombieList.Add(collider.GetComponent<ZombieCollider>().selfZombieItem);
        }
    }

    public void Fire()
    {
        // Casts up to 100 units along targetTran's forward axis. The hit effect and damage apply
        // only to objects tagged "Zombie", while the muzzle effect and shoot animation play
        // whether or not anything is hit.
        if (Physics.Raycast(targetTran.position, targetTran.forward, out hit, 100, layerMask))
        {
            if (hit.transform.tag.CompareTo("Zombie") == 0)
            {
                zombieCollider = hit.transform.GetComponent<ZombieCollider>();
                if (zombieCollider.colliderType == ZombieCollider.ColliderType.Head)
                {
                    zombieCollider.ShotHead(damage);
                }
                else if (zombieCollider.colliderType == ZombieCollider.ColliderType.Body)
                {
                    zombieCollider.ShotBody(damage);
                }
                ParticleManager.Instance.ShowWorldParticle("FX_shouji01", hit.point, Vector3.zero, 2);
            }
         }

        ParticleManager.Instance.ShowLocalParticle("FX_NPC_zidan01", Vector3.zero, Vector3.zero, 2, transform);
        switch (npcState)
        {
            case NpcState.Normal:
                npcAnimManager.Shoot();
                break;
            case NpcState.Weak:
                npcAnimManager.WeakShoot();
                break;
        }
    }

    public void BeAttack(float damage)
    {
        Hp -= damage;
        // With Hp 100, a hit of 30 leaves 70 and plays Hurt; a second hit of 30 leaves 40, which
        // is below the 50 threshold, so the NPC turns Weak. From Normal, even a hit that takes Hp
        // to zero or below only switches to Weak.
        switch (npcState)
        {
            case NpcState.Normal:
                if (Hp < halfHp)
                {
                    npcAnimManager.Weak();
                    npcState = NpcState.Weak;
                }
                else
                {
                    npcAnimManager.Hurt();
                }
                break;
            // In the Dead state, until Reborn, further hits only lower Hp.
            case NpcState.Weak:
                if (Hp <=0)
                {
                    Dead();
                }
                else
                {
                    npcAnimManager.WeakHurt();
                }
                break;
        }
    }

    public void Reborn()
    {
        npcAnimManager.Idle();
        // Restores full Hp; the Weak threshold keeps its last value.
        Hp = MaxHp;
        npcState = NpcState.Normal;
    }
    public void Dead()
    {
        npcAnimManager.Dead();
        npcState = NpcState.Dead;
        GameManager.Instance.GameEnd(false);
    }
}
