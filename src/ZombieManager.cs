/*
 * Builds the level's spawn plan from LevelData strings and releases it one step at a time. Init
 * parses the mission (spawning and setting up the NPC for Protect), the hp override and the
 * content string into a list of player points, each holding zombie batches, then starts the first
 * player point. ZombiePointManager instances call NextZombiePoint to chain batches, AddZombieCount
 * to register their enemies and AddIdleZombie for enemies that wait. ZombieItem calls RemoveZombie
 * on each death and ActiveZombie on its first hit. When the live count reaches zero, the manager
 * moves on to the next player point or the next batch, and the two index fields carry the progress
 * between all of these calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using PathologicalGames;

public class ZombieManager : MonoSingletonBase<ZombieManager>
{
    private SpawnPool itemPool;
    private int curPlayerPointIndex = 0;
    private int curZombiePointIndex = 0;
    private List<PlayerPointStruct> playerPointList = new List<PlayerPointStruct>();
    private List<ZombieItem> idleZombieList = new List<ZombieItem>();
    private int zombieCount = 0;
    private bool isKillAll;

    public override void Init()
    {
        int currentLevel = PlayerData.Instance.GetCurrentId();
        itemPool = PoolManager.Pools["ItemPool"];

        //npc
        string[] npcStr = LevelData.Instance.GetLevelMission(currentLevel).Split('&');
        int missionType = int.Parse(npcStr[0]);
        switch (missionType)
        {
            case (int)MissionType.Clear:
                break;
            case (int)MissionType.Beat:
                break;
            case (int)MissionType.Protect:
                string[] pointStr = npcStr[2].Split('*');
                string[] eulerStr = npcStr[3].Split('*');
                float npcHp = float.Parse(npcStr[4], CultureInfo.InvariantCulture);
                Vector3 point = new Vector3(float.Parse(pointStr[0], CultureInfo.InvariantCulture), float.Parse(pointStr[1], CultureInfo.InvariantCulture), float.Parse(pointStr[2], CultureInfo.InvariantCulture));
                Vector3 angle = new Vector3(float.Parse(eulerStr[0], CultureInfo.InvariantCulture), float.Parse(eulerStr[1], CultureInfo.InvariantCulture), float.Parse(eulerStr[2], CultureInfo.InvariantCulture));
                Transform npcTran = itemPool.Spawn("npc");
                // The NPC sits 2.367 below the given point, the same vertical offset used when
                // enemies are spawned.
                npcTran.position = point + new Vector3(0f, -2.367f, 0f);
                npcTran.eulerAngles = angle;
                NpcController npcController = npcTran.GetComponent<NpcController>();
                npcController.Init();
                npcController.SetData(npcHp);
                break;
            case (int)MissionType.Search:
                break;
        }

        //npc血量
        string[] hpStr = LevelData.Instance.GetLevelHp(currentLevel).Split('&');
        float npcSpecifyHp = float.Parse(hpStr[0], CultureInfo.InvariantCulture);
        bool npcHpSwitch = bool.Parse(hpStr[1]);

        //僵尸刷新规则
        string contentString = LevelData.Instance.GetLevelContent(currentLevel);
        // Player points are split by '|', each as 'point:batches'. The first point is
        // 'x*y*z~ax*ay*az' and carries a facing; later points are only 'x*y*z'.
        string[] parentArray = contentString.Split('|');
        for (int i = 0; i < parentArray.Length; i++)
        {
            PlayerPointStruct playerPoint = new PlayerPointStruct();
            playerPointList.Add(playerPoint);
            playerPoint.zombiePointList = new List<ZombiePointStruct>();
            string[] playerPointArray = parentArray[i].Split(':');

            if (i == 0)
            {
                string[] itemArray = playerPointArray[0].Split('~');
                string[] pointArray = itemArray[0].Split('*');
                string[] angleArray = itemArray[1].Split('*');
                playerPoint.firstPoint = true;
                playerPoint.pointValue = new Vector3(float.Parse(pointArray[0], CultureInfo.InvariantCulture), float.Parse(pointArray[1], CultureInfo.InvariantCulture), float.Parse(pointArray[2], CultureInfo.InvariantCulture));
                playerPoint.angleValue = new Vector3(float.Parse(angleArray[0], CultureInfo.InvariantCulture), float.Parse(angleArray[1], CultureInfo.InvariantCulture), float.Parse(angleArray[2], CultureInfo.InvariantCulture));
            }
            else
            {
                string[] pointArray = playerPointArray[0].Split('*');
                playerPoint.firstPoint = false;
                playerPoint.pointValue = new Vector3(float.Parse(pointArray[0], CultureInfo.InvariantCulture), float.Parse(pointArray[1], CultureInfo.InvariantCulture), float.Parse(pointArray[2], CultureInfo.InvariantCulture));
            }

            // An empty batch section ends parsing, so no later player points are read.
            if (string.IsNullOrEmpty(playerPointArray[1]))
            {
                break;
            }
            // Batches are split by '#', each with '^' fields: position, start type, start time,
            // point type, wait time, hp, and an '&' list of 'id*count*moveType'. Field 5 is parsed
            // only when the override is off.
            string[] zombiePointArray = playerPointArray[1].Split('#');
            for (int j = 0; j < zombiePointArray.Length; j++)
            {
                ZombiePointStruct zombiePoint = new ZombiePointStruct();
                zombiePoint.playerPointIndex = i;
                zombiePoint.zombiePointIndex = j;
                playerPoint.zombiePointList.Add(zombiePoint);
                zombiePoint.zombieIdList = new List<int>();
                zombiePoint.zombieCountList = new List<int>();
                zombiePoint.zombieMoveTypeList = new List<int>();
                string[] pointArray = zombiePointArray[j].Split('^');

                string[] createPoint = pointArray[0].Split('*');
                zombiePoint.pointValue = new Vector3(float.Parse(createPoint[0], CultureInfo.InvariantCulture), float.Parse(createPoint[1], CultureInfo.InvariantCulture), float.Parse(createPoint[2], CultureInfo.InvariantCulture));
                zombiePoint.startType = int.Parse(pointArray[1]);
                zombiePoint.startTime = float.Parse(pointArray[2], CultureInfo.InvariantCulture);
                zombiePoint.pointType = int.Parse(pointArray[3]);
                zombiePoint.waitTime = float.Parse(pointArray[4], CultureInfo.InvariantCulture);

                zombiePoint.zombieHpType = npcHpSwitch;
                if (npcHpSwitch)
                {
                    zombiePoint.zombieHp = npcSpecifyHp;
                }
                else
                {
                    zombiePoint.zombieHp = float.Parse(pointArray[5], CultureInfo.InvariantCulture);
                }

                // An empty zombie list ends this player point's batch loop, and this batch keeps
                // empty lists.
                if (string.IsNullOrEmpty(pointArray[6]))
                {
                    break;
                }
                string[] zombieArray = pointArray[6].Split('&');
                for (int k = 0; k < zombieArray.Length; k++)
                {
                    string[] zombieString = zombieArray[k].Split('*');
                    zombiePoint.zombieIdList.Add(int.Parse(zombieString[0]));
                    zombiePoint.zombieCountList.Add(int.Parse(zombieString[1]));
                    zombiePoint.zombieMoveTypeList.Add(int.Parse(zombieString[2]));
                }
            }
        }

        curPlayerPointIndex = 0;
        curZombiePointIndex = 0;
        // Starts the first player point after both indices are reset.
        NextPlayerPoint();
    }

    //interface 进入下一个安全点
    public void NextSafePoint()
    {
        // Advances the shared index and sends the player to that point's position.
        curPlayerPointIndex++;
        PlayerController.Instance.MoveToSafePoint(playerPointList[curPlayerPointIndex].pointValue);
    }

    public void NextPlayerPoint()
    {
        // Past the last player point nothing more is spawned.
        if (curPlayerPointIndex >= playerPointList.Count)
        {
            return;
        }
        // Each player point restarts its batch index; the spawned PlayerPointManager receives the
        // whole point.
        curZombiePointIndex = 0;
        Transform tran = itemPool.Spawn("PlayerPointManager");
        tran.GetComponent<PlayerPointManager>().Init(playerPointList[curPlayerPointIndex]);
    }

    public void NextZombiePoint()
    {
        if (curPlayerPointIndex >= playerPointList.Count)
        {
            return;
        }
        // Returns once every batch of the current point has been handed out, so a call from the
        // last batch does nothing.
        if (curZombiePointIndex >= playerPointList[curPlayerPointIndex].zombiePointList.Count)
        {
            return;
        }
        ZombiePointStruct zombiePoint = playerPointList[curPlayerPointIndex].zombiePointList[curZombiePointIndex];
        // The index moves past this batch before Init, because ZombiePointManager.Init may call
        // back into this method straight away.
        curZombiePointIndex++;
        Transform tran = itemPool.Spawn("ZombiePointManager");
        tran.GetComponent<ZombiePointManager>().Init(zombiePoint);
    }

    public bool IsKillAll
    {
        get
        {
            return isKillAll;
        }
        set
        {
            isKillAll = value;
        }
    }

    public void AddZombieCount(int addCount)
    {
        // Called with a batch's full size while the batch is set up, before any of its enemies
        // exist.
        zombieCount += addCount;
    }

    public void RemoveZombie()
    {
        zombieCount -= 1;
        // When the last live enemy dies and every batch of this player point has started, the next
        // player point begins. Otherwise only a kill-all batch releases the next batch, and the
        // flag is cleared so it fires once.
        if (zombieCount == 0)
        {
            if (curZombiePointIndex == playerPointList[curPlayerPointIndex].zombiePointList.Count)
            {
                curPlayerPointIndex++;
                NextPlayerPoint();
            }
            else if (IsKillAll)
            {
                IsKillAll = false;
                NextZombiePoint();
            }
        }
    }

    //以下为Idle静态僵尸管理器
    public void AddIdleZombie(ZombieItem zombieItem)
    {
        idleZombieList.Add(zombieItem);
    }

    public void ActiveZombie()
    {
        // Wakes all queued idle enemies together and empties the queue, so a second call does
        // nothing until more are added.
        for (int i = 0; i < idleZombieList.Count; i++)
        {
            idleZombieList[i].Move();
        }
        idleZombieList.Clear();
    }

}
