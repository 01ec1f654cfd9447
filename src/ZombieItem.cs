/*
 * Drives one pooled enemy from spawn to despawn. Init wires up the pool, animator, navigation
 * components, hit colliders and an arrow, then SetData loads per-id stats from ZombieData, picks
 * the NPC or the player as target and starts idle or moving. Run, Hurt and Attack each advance one
 * frame through Time.deltaTime and switch the shared state field, while Update only ticks the
 * arrow and AttackUpdate. BeAttack lowers hp and either stalls the enemy or calls Dead, which
 * counts the kill, returns the arrow and starts IEDead to dissolve the body and despawn it. Init
 * must run before SetData, because SetData writes agent.speed and may call Move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using UnityEngine.AI;
using DG.Tweening;

public class ZombieItem : MonoBehaviour
{
    /// <summary>
    /// Filled by SearchMaterial on the first Init and kept across respawns, so the dissolve reset
    /// and IEDead reuse the same material instances.
    /// </summary>
    public List<Material> materialList = new List<Material>();
    public GameObject headObj;

    protected SpawnPool itemPool;
    protected ZombieAnimatorManager animManager;                    //动画组件
    protected NavMeshAgent agent;                                   //导航组件
    protected NavMeshObstacle obstacle;                             //阻碍组件
    public ZombieState state = ZombieState.Idle;                    //僵尸状态
    protected StartType startType = StartType.Idle;                 //一开始状态
    protected MoveType moveType = MoveType.Move;                    //行走状态
    protected bool hasAttack = false;                               //攻击状态
    private BoxCollider boxCollider;                                //碰撞盒
    protected int zombieId;                                         //僵尸id
    protected float speed;                                          //僵尸速度
    protected float attack;                                         //僵尸攻击力
    protected float attackRange;                                    //僵尸攻击范围
    protected float hp;                                             //僵尸血量
    protected float damagePercent;                                  //僵尸伤害减免
    protected float coolTime;                                       //僵尸攻击冷却时间
    protected float curSpeed;                                       //僵尸当前速度
    protected string showSoundName;                                 //僵尸出现声音
    protected string attackSoundName;                               //僵尸攻击声音
    protected ZombieType zombieType;                                //僵尸种类
    protected BodyType bodyType;                                    //僵尸体型
    protected Transform arrowTran;                                  //僵尸箭头
    private ZombieArrowManager arrowManager;                        //僵尸箭头管理器
    /// <summary>
    /// Set to 0 or 1 in SetData and flipped after each landed hit, so attacks alternate between two
    /// animation blends.
    /// </summary>
    protected float attackBlend = 0f;                               //僵尸攻击动画
    /// <summary>
    /// Reset to 0.5 by Attack and counted down in AttackUpdate before damage is applied.
    /// </summary>
    protected float attackTime = 0.5f;                              //僵尸攻击延迟伤害时间
    protected string particleName;                                  //僵尸攻击后会得特效
    private BoxCollider[] colliders;                                //僵尸碰撞检测
    protected Transform targetTran;                                 //僵尸目标
    private SkinnedMeshRenderer mr;                                 //僵尸模型
    /// <summary>
    /// Accumulated by Hurt; past 0.5 s the enemy leaves the hurt stagger.
    /// </summary>
    private float hurtTime = 0f;                                    //僵尸受击时间
    /// <summary>
    /// Counted down by Attack; a new swing starts only once it reaches 0 or below.
    /// </summary>
    protected float coolDownTime = 0f;                              //僵尸攻击时间
    protected bool isAttack = false;                                //僵尸攻击

    // Use this for initialization
    public virtual void Init()
    {
        // Init runs on every spawn and takes an arrow from the pool and a GamePause handler, which
        // Dead and IEDead give back.
        itemPool = PoolManager.Pools["ItemPool"];
        animManager = GetComponentInChildren<ZombieAnimatorManager>();
        animManager.Init();
        obstacle = GetComponent<NavMeshObstacle>();
        obstacle.enabled = false;
        agent = GetComponent<NavMeshAgent>();
        agent.enabled = false;

        // Requires a child named Colliders; every box collider under it is bound to this enemy in
        // SetCollderState.
        colliders = transform.Find("Colliders").GetComponentsInChildren<BoxCollider>();
        SetCollderState(true);

        if(headObj != null)
		{
            headObj.SetActive(true);
        }

        // Paired with the unsubscribe at the end of IEDead, so each spawn adds one handler and
        // each finished death removes it.
        GameData.Instance.GamePauseEvent += GamePause;
        arrowTran = itemPool.Spawn("ZombieArrow");
        // Spawned at x = 1000 before its manager is bound to this enemy.
        arrowTran.position = new Vector3(1000f, 0f, 0f);
        arrowManager = arrowTran.GetComponent<ZombieArrowManager>();
        arrowManager.Init(transform);
        InitMaterial();
        isAttack = false;
    }

    //设置材质
    private void InitMaterial()
    {
        // The hierarchy is searched only while the list is empty, so later spawns reuse the cached
        // materials; the dissolve is then reset to 0 so a recycled body appears whole.
        if(materialList.Count == 0)
		{
            SearchMaterial(transform);
        }
        for (int i = 0; i < materialList.Count; i++)
        {
            materialList[i].SetFloat("_SliceAmount", 0);
        }
    }

    //寻找所有材质
    private void SearchMaterial(Transform parent)
    {
        int childCount = parent.childCount;
        for (int i = 0; i < childCount; i++)
        {
            // Assigns the shared mr field while testing it; the recursion is depth-first, so
            // nested renderers are collected too.
            if ((mr = parent.GetChild(i).GetComponent<SkinnedMeshRenderer>()) != null)
            {
                materialList.Add(mr.material);
            }
            SearchMaterial(parent.GetChild(i));
        }
    }

    //设置碰撞检测
    protected void SetCollderState(bool state)
    {
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = state;
            // Rebinds each ZombieCollider to this instance on every toggle, including the disable
            // in Dead.
            colliders[i].GetComponent<ZombieCollider>().Init(this);
        }
    }

    /// <summary>
    /// Integer start and move types are cast straight to the enums. A move type other than Walk,
    /// Move or Run leaves speed at its previous value.
    /// </summary>
    public virtual void SetData(int id, int zombieStartType, int zombieMoveType, float zombieHp)
    {
        zombieId = id;
        startType = (StartType)zombieStartType;
        moveType = (MoveType)zombieMoveType;
        switch (moveType)
        {
            case MoveType.Walk:
                speed = ZombieData.Instance.GetWalkSpeed(id);
                break;
            case MoveType.Move:
                speed = ZombieData.Instance.GetMoveSpeed(id);
                break;
            case MoveType.Run:
                speed = ZombieData.Instance.GetRunSpeed(id);
                break;
        }
        hasAttack = false;
        zombieType = ZombieData.Instance.GetZombieType(id);
        bodyType = ZombieData.Instance.GetBodyType(id);
        showSoundName = ZombieData.Instance.GetShowSoundName(id);
        attackSoundName = ZombieData.Instance.GetAttackSoundName(id);
        hp = zombieHp;
        attack = ZombieData.Instance.GetAttack(id);
        attackRange = ZombieData.Instance.GetAttackRange(id);
        damagePercent = ZombieData.Instance.GetDamagePercent(id);
        coolTime = ZombieData.Instance.GetCoolTime(id);
        curSpeed = speed;
        agent.speed = curSpeed;

        // In Protect missions the NPC is the target and reach is fixed at 3, overriding the value
        // from ZombieData.
        if (GameData.Instance.missionType == MissionType.Protect)
        {
            targetTran = NpcController.Instance.transform;
            attackRange = 3f;
        }
        else
        {
            targetTran = PlayerController.Instance.transform;
        }

        state = ZombieState.Idle;

        switch (startType)
        {
            case StartType.Idle:
                Idle();
                break;
            case StartType.Move:
                Move();
                break;
        }

        AudioManager.Instance.PlaySoundByName(showSoundName);

        // The integer overload of Random.Range excludes its upper bound, so this yields 0 or 1.
        attackBlend = Random.Range(0, 2);
        particleName = "FX_zhuahen01";
    }

    //僵尸idle
    public void Idle()
    {
        animManager.Idle();
    }

    //僵尸移动
    public virtual void Move()
    {
        agent.enabled = true;
        // Also reached through ZombieManager.ActiveZombie, which wakes the enemies queued as idle.
        agent.SetDestination(targetTran.position);
        SetRunState();
    }

    //僵尸跑动
    private void SetRunState()
    {
        // Once the enemy has reached its target, being hurt or woken sends it straight back to
        // Attack instead of running.
        if (hasAttack)
        {
            state = ZombieState.Attack;
        }
        else
        {
            state = ZombieState.Run;
            switch (moveType)
            {
                case MoveType.Walk:
                    animManager.Walk();
                    break;
                case MoveType.Move:
                    animManager.Move();
                    break;
                case MoveType.Run:
                    animManager.Run();
                    break;
            }
        }
    }

    //僵尸跑动
    protected virtual void Run()
    {
        // Ramps speed back up after a hit zeroed curSpeed. With speed 4 and a 0.02 s frame it
        // gains 0.08 per frame and reaches the cap of 4 after 1 s.
        curSpeed += Time.deltaTime * speed;
        if (curSpeed > speed)
        {
            curSpeed = speed;
        }
        agent.speed = curSpeed;
        // Deceleration quarters only the applied speed; curSpeed keeps ramping underneath.
        if(bDeceleration)
		{
            agent.speed = curSpeed/4;
		}
        // In range, the agent is turned off and the obstacle on, so other agents path around a
        // standing attacker. hasAttack then makes later SetRunState calls return to Attack.
        if (Vector3.Distance(transform.position, targetTran.position) <= attackRange)
        {
            agent.speed = 0f;
            agent.velocity = Vector3.zero;
            agent.enabled = false;
            obstacle.enabled = true;
            animManager.Idle();
            state = ZombieState.Attack;
            hasAttack = true;
        }
        else
        {
            agent.SetDestination(targetTran.position);
        }
    }

    //僵尸受击
    protected void Hurt()
    {
        // After more than 0.5 s of accumulated Hurt calls, the enemy resumes running or attacking
        // and the timer restarts.
        if (hurtTime > 0.5f)
        {
            hurtTime = 0f;
            SetRunState();
        }
        hurtTime += Time.deltaTime;
    }

    //僵尸攻击
    protected virtual void Attack()
    {
        // Starts a swing when the cooldown has run out, then keeps counting down; with coolTime 2
        // a swing begins about every 2 s. Damage is delayed to AttackUpdate.
        if (coolDownTime <= 0f)
        {
            coolDownTime = coolTime;
            animManager.Attack(attackBlend);
            isAttack = true;
            attackTime = 0.5f;
        }
        coolDownTime -= Time.deltaTime;
    }

    //僵尸攻击
    protected virtual void AttackUpdate(float deltaTime)
    {
        if(!isAttack)
        {
            return;
        }
        // Damage lands once the 0.5 s delay has run out. Only the player gets the sound, blend and
        // particle; the NPC just takes attack.
        if (attackTime <= 0f)
        {
            isAttack = false;
            if (GameData.Instance.missionType == MissionType.Protect)
            {
                NpcController.Instance.BeAttack(attack);
            }
            else
            {
                AudioManager.Instance.PlaySoundByName(attackSoundName);
                PlayerController.Instance.BeAttack(attack, attackBlend, particleName);
            }
            attackBlend = attackBlend == 0 ? 1 : 0;
        }
        attackTime -= deltaTime;
    }

    //僵尸死亡
    protected void Dead()
    {
        animManager.Dead();
        SetCollderState(false);

        agent.enabled = false;
        curSpeed = 0f;
        agent.speed = 0f;
        agent.velocity = Vector3.zero;

        state = ZombieState.Dead;
        // Both the total and the per-type kill counts grow before RemoveZombie may advance the
        // spawn sequence.
        GameData.Instance.KillCount++;
        GameData.Instance.AddKillCount(zombieType);
        ZombieManager.Instance.RemoveZombie();

        // Only Clear and Beat missions count down a remaining target.
        switch (GameData.Instance.missionType)
        {
            case MissionType.Clear:
            case MissionType.Beat:
                GameData.Instance.MissionCount--;
                break;
        }

        // The arrow goes back to the pool here, and Update stops ticking it because state is now
        // Dead.
        itemPool.Despawn(arrowTran);
        PlayerController.Instance.UseAmuletKillZombiePropptyAddHp();

        // Started by name, so the coroutine runs on this component.
        StartCoroutine("IEDead");

        if(zombieId == 20)
		{
            bool bShowGift = AutoGiftChecker.IsShowLevelGift();
        }
    }

    IEnumerator IEDead()
    {
        // Waits 1 s, then sweeps _SliceAmount from 0 to 1 over 2 s. For example, at countTime 1
        // the value is 1 - 1/2 = 0.5.
        yield return new WaitForSeconds(1f);
        float disapperTime = 2f;
        float countTime = disapperTime;
        while (countTime > 0f)
        {
            countTime -= Time.deltaTime;
            for (int i = 0; i < materialList.Count; i++)
            {
                materialList[i].SetFloat("_SliceAmount", 1 - countTime / disapperTime);
            }
            yield return null;
        }
        // Unsubscribed only after the fade, so a pause during the 3 s death still freezes the
        // animator.
        GameData.Instance.GamePauseEvent -= GamePause;
        itemPool.Despawn(transform);
    }

    //僵尸被击
    public virtual void BeAttack(float damage, Vector3 position, bool isHeadShot, bool isPause = true)
    {
        // Hits on a dead body are ignored, so each kill is counted once.
        if(state == ZombieState.Dead)
        {
            return;
        }
        // The first hit on an idle enemy that is still waiting wakes every queued idle enemy
        // through ZombieManager.
        if(startType == StartType.Idle && state == ZombieState.Idle)
        {
            ZombieManager.Instance.ActiveZombie();
        }
        // damagePercent scales incoming damage: 50 damage at 0.8 removes 40 hp.
        hp -= damage * damagePercent;
        if (hp > 0f)
        {
            animManager.Hurt();
            // With isPause false, a hit plays the hurt animation without stalling movement.
            if (isPause)
            {
                curSpeed = 0f;
                agent.speed = 0f;
                agent.velocity = Vector3.zero;
            }
            state = ZombieState.Hurt;
            PlayerController.Instance.UseAmuletAttackZombiePropptyAddHp();
        }
        else
        {
            // Headshots are counted and the head hidden only on the killing hit.
            if (isHeadShot)
            {
                GameData.Instance.HeadShootCount++;
                ParticleManager.Instance.ShowWorldParticle("FX_baotou01", position, Vector3.zero, 2f);
                if (headObj != null)
                {
                    headObj.SetActive(false);
                }

            }
            Dead();
        }
    }

    bool bDeceleration = false;
    public bool BDeceleration
	{
        get
        {
            return bDeceleration;
        }
        set
        {
            bDeceleration = value;
        }
    }

	private void Update()
    {
        // A dead enemy's arrow is back in the pool and it strikes no more.
        if (GameData.Instance.IsPause || state == ZombieState.Dead)
        {
            return;
        }
        arrowManager.OnUpdate(Time.deltaTime);
        AttackUpdate(Time.deltaTime);
    }

    //控制游戏暂停
    private void GamePause(bool isPause)
    {
        if(isPause)
        {
            animManager.SetSpeed(0f);
            agent.speed = 0f;
            agent.velocity = Vector3.zero;
        }
        else
        {
            animManager.SetSpeed(1f);
            // On resume only a running enemy gets its speed back; an attacking one keeps its agent
            // disabled.
            if(state == ZombieState.Run)
            {
                agent.speed = curSpeed;
            }
        }
    }
}
