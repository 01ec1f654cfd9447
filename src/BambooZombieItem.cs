/*
 * A zombie that waits in place, dashes at its target once the target is within a middle distance,
 * strikes once and then slides back to where the dash began. FixedUpdate runs a small state
 * machine. TuJin waits for the cooldown and the range check, Run speeds the nav agent toward the
 * target, and Attack starts a strike whose damage AttackUpdate applies after a short windup.
 * GoBack then tweens the zombie home and restores TuJin. The one attack cooldown both spaces the
 * strikes and delays the next dash.
 */
using DG.Tweening;
using UnityEngine;

public class BambooZombieItem : ZombieItem
{
    private Vector3 oriPoint;

    /// <summary>
    /// Upper bound of the dash band: TuJin dashes only when the target is farther than attackRange
    /// and nearer than this.
    /// </summary>
    private float TuJinDistance = 7;

    public BambooZombieItem()
    {
    }

    public override void Init()
    {
        base.Init();
    }

    //初始化数据数据
    public override void SetData(int id, int zombieStartType, int zombieMoveType, float zombieHp)
    {
        base.SetData(id, zombieStartType, zombieMoveType, zombieHp);

    }

    //受到攻击
    public override void BeAttack(float damage, Vector3 position, bool isHeadShot, bool isPause = true)
    {
        base.BeAttack(damage, position, isHeadShot, isPause);
    }

    /// <summary>
    /// Counts down the half-second windup set in Attack. When it runs out the hit lands once: on
    /// the NPC in protect missions, otherwise on the player with a sound. GoBack then starts the
    /// return.
    /// </summary>
    protected override void AttackUpdate(float deltaTime)
    {
        if (!isAttack)
        {
            return;
        }
        if (attackTime <= 0)
        {
            isAttack = false;

            if (GameData.Instance.missionType == MissionType.Protect)
            {
                NpcController.Instance.BeAttack(attack);
            }
            else
            {
                AudioManager.Instance.PlaySoundByName(attackSoundName, 1);
                PlayerController.Instance.BeAttack(attack, attackBlend, particleName);
            }

            GoBack();
        }
        attackTime -= deltaTime;
    }

    /// <summary>
    /// Starts a strike only after the cooldown has run out, then rearms it with coolTime. A
    /// negative agent speed is first replaced with curSpeed.
    /// </summary>
    protected override void Attack()
    {
        if (agent.speed < 0)
        {
            agent.speed = curSpeed;
        }

        if (coolDownTime <= 0)
        {
            coolDownTime = coolTime;
            animManager.Attack(0);
            isAttack = true;
            attackTime = 0.5f;
        }

        coolDownTime -= Time.deltaTime;
    }

    public override void Move()
    {
        base.Move();

        // Overrides whatever state base.Move set, so the zombie starts out in TuJin.
        state = ZombieState.TuJin;
    }

    /// <summary>
    /// Game end and pause freeze every state, because each state method runs only from here.
    /// </summary>
    private void FixedUpdate()
    {
        if (GameData.Instance.IsGameEnd)
        {
            return;
        }

        if (GameData.Instance.IsPause)
        {
            return;
        }

        switch (state)
        {
            case ZombieState.Run:
                Run();
                break;
            case ZombieState.TuJin:
                TuJin();
                break;
            case ZombieState.Hurt:
                Hurt();
                break;
            case ZombieState.Attack:
                Attack();
                break;
        }
    }

    /// <summary>
    /// Time.deltaTime is the fixed step here, since this runs from FixedUpdate; it counts down the
    /// same cooldown that Attack sets.
    /// </summary>
    void TuJin()
    {
        coolDownTime -= Time.deltaTime;
        if (coolDownTime > 0)
        {
            return;
        }

        // With attackRange 2, a target 5 units away starts a dash, while one at 1 or 8 units
        // leaves the zombie waiting. oriPoint keeps the start point for GoBack, and speed 10
        // becomes the cap that Run ramps toward.
        if (Vector3.Distance(transform.position, targetTran.position) > attackRange && Vector3.Distance(transform.position, targetTran.position) < TuJinDistance)
        {
            oriPoint = transform.position;
            animManager.TuJin();
            speed = 10;
            state = ZombieState.Run;
            if (!agent.enabled)
            {
                agent.enabled = true;
                agent.speed = curSpeed;
            }
        }
    }

    /// <summary>
    /// Disabling the agent stops it moving the zombie during the tween, which waits 0.5 s and then
    /// returns to oriPoint over 0.5 s. The state stays Attack until the tween's completion callback
    /// sets TuJin.
    /// </summary>
    void GoBack()
    {
        speed = 0;
        agent.enabled = false;
        agent.velocity = Vector3.zero;
        transform.DOLocalMove(oriPoint, 0.5f).SetEase(Ease.Linear).SetDelay(0.5f).OnComplete(() =>
        {
            animManager.GoBack();
            state = ZombieState.TuJin;
        });
    }

    protected override void Run()
    {
        // curSpeed rises by deltaTime*speed each step and is clamped at speed; for example 0.02*10
        // adds 0.2 per fixed step.
        curSpeed += Time.deltaTime * speed;
        if (curSpeed > speed)
        {
            curSpeed = speed;
        }
        agent.speed = curSpeed;

        // Inside a slowing field the agent moves at a quarter of curSpeed, so 8 becomes 2, while
        // curSpeed itself keeps ramping.
        if (BDeceleration)
        {
            agent.speed = curSpeed / 4;
        }

        if (Vector3.Distance(transform.position, targetTran.position) <= attackRange)
        {
            // Once in range, the agent is turned off and the obstacle component is enabled in its
            // place before the attack state begins.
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
}
