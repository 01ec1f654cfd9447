/*
 * Runs one spawn batch inside a pooled object. Init copies the batch, expands its id and count
 * lists into one entry per enemy and registers the total with ZombieManager. By pointType it
 * chains the next batch at once (0), after waitTime (1, in Update) or once all live enemies die
 * (2, through IsKillAll). Update waits for startTime, spawns one enemy every third frame, and
 * despawns the object when creation and chaining are both done.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class ZombiePointManager : MonoBehaviour
{
    /// <summary>
    /// Enemies land up to 1.25 away from the point on both x and z.
    /// </summary>
    float radius = 1.25f;
    ZombiePointStruct pointStruct;
    float timeClock;
    SpawnPool itemPool;
    List<int> zombieIdList = new List<int>();
    List<int> zombieMoveTypeList = new List<int>();
    float zombieHp;
    int playerPointIndex, zombiePointIndex;

    bool startFlag, createFlag, nextFlag, createCompleteFlag, nextCompleteFlag;

    // Use this for initialization
    public void Init(ZombiePointStruct itemStruct)
    {
        startFlag = false;
        createFlag = false;
        nextFlag = false;
        createCompleteFlag = false;
        nextCompleteFlag = false;

        timeClock = 0f;
        playerPointIndex = itemStruct.playerPointIndex;
        zombiePointIndex = itemStruct.zombiePointIndex;
        itemPool = PoolManager.Pools["ItemPool"];
        pointStruct = itemStruct;

        switch (pointStruct.pointType)
        {
            case 0:
                // Re-enters ZombieManager, which may spawn and initialise the next batch before
                // this batch's count is added below.
                ZombieManager.Instance.NextZombiePoint();
                nextCompleteFlag = true;
                break;
            case 1:
                break;
            case 2:
                ZombieManager.Instance.IsKillAll = true;
                nextCompleteFlag = true;
                break;
            default:
                break;
        }

        zombieIdList.Clear();
        for (int i = 0; i < pointStruct.zombieIdList.Count; i++)
        {
            int zombieId = pointStruct.zombieIdList[i];
            int zombieCount = pointStruct.zombieCountList[i];
            int zombieMoveType = pointStruct.zombieMoveTypeList[i];
            // Expands per-type counts: ids [5, 7] with counts [2, 1] become [5, 5, 7].
            for (int j = 0; j < zombieCount; j++)
            {
                zombieIdList.Add(zombieId);
                zombieMoveTypeList.Add(zombieMoveType);
            }
        }
        ZombieManager.Instance.AddZombieCount(zombieIdList.Count);
        // An empty batch has nothing to create.
        createCompleteFlag = zombieIdList.Count == 0;
        // A shared hp gives each enemy the full value; otherwise the total is split, so 300 over 3
        // enemies gives 100 each.
        if (itemStruct.zombieHpType)
        {
            zombieHp = itemStruct.zombieHp;
        }
        else
        {
            zombieHp = itemStruct.zombieHp / zombieIdList.Count;
        }
        startFlag = true;
    }

    private void Update()
    {
        if (GameData.Instance.IsPause)
        {
            return;
        }

        // Returns the object to the pool once both creation and chaining are complete; this is
        // skipped while the game is paused.
        if (createCompleteFlag && nextCompleteFlag)
        {
            Recycle();
        }

        if (!startFlag)
        {
            return;
        }

        if (!createFlag && timeClock > pointStruct.startTime)
        {
            createFlag = true;
        }

        // One enemy every third frame, so 6 enemies take about 18 frames.
        if (createFlag && !createCompleteFlag && Time.frameCount % 3 == 0)
        {
            CreateZombie();
        }

        // Type 1 releases the next batch once, after waitTime, whether or not creation has
        // finished.
        if (!nextFlag && pointStruct.pointType == 1 && timeClock > pointStruct.waitTime)
        {
            nextFlag = true;
            ZombieManager.Instance.NextZombiePoint();
            nextCompleteFlag = true;
        }

        timeClock += Time.deltaTime;
    }

    private void CreateZombie()
    {
        // Enemies are taken from the front, in the order the expansion produced.
        int zombieId = zombieIdList[0];
        int zombieMoveType = zombieMoveTypeList[0];
        zombieIdList.RemoveAt(0);
        zombieMoveTypeList.RemoveAt(0);

        string zombieName = ZombieData.Instance.GetPrefabName(zombieId);

        Transform itemTran = itemPool.Spawn(zombieName);
        ZombieItem zombieItem = itemTran.GetComponent<ZombieItem>();
        itemTran.position = pointStruct.pointValue + new Vector3(Random.Range(-radius, radius), -2.367f, Random.Range(-radius, radius));
        zombieItem.Init();
        zombieItem.SetData(zombieId, pointStruct.startType, zombieMoveType, zombieHp);
        // Waiting enemies are queued so the first hit on one of them wakes them all.
        if (pointStruct.startType == (int)StartType.Idle)
        {
            ZombieManager.Instance.AddIdleZombie(zombieItem);
        }
        //本轮僵尸创建完成
        if (zombieIdList.Count == 0)
        {
            createCompleteFlag = true;
        }
    }

    void Recycle()
    {
        itemPool.Despawn(transform);
    }
}

public class ZombiePointStruct
{
    public string pointName;            //刷新点字符串
    public Vector3 pointValue;          //刷新点坐标
    public Transform pointTran;
    public int startType;               //刷新类型 0创建后移动 1创建后不移动等待主角
    public float startTime;             //刷新开始时间
    public int pointType;               //刷新完成类型 0只要出现下个刷新开始 1下个点出现的时间差 2杀死全部僵尸
    public float waitTime;              //与下个点的出现时间差
    public List<int> zombieIdList;      //僵尸种类
    public List<int> zombieCountList;   //僵尸对应种类的数量
    public List<int> zombieMoveTypeList;//僵尸对应行走方式
    public float zombieHp;              //僵尸总血量
    public bool zombieHpType;           //僵尸血量是平分还是统一
    public int playerPointIndex, zombiePointIndex;
}
