/*
 * Runs one round of play. Start builds the scene in a fixed order, loading the pools and the
 * player before it initializes game data, player, zombies, particles and grenades. Update hands
 * GameData a delta that is zero while paused. GameEnd records the result: on a win it grades the
 * round and saves progress, and in every case it reports kill, shot and prop counts to the
 * achievement and daily checkers. It then starts IEGameEnd, which slows time and opens either the
 * score box after any gift boxes or the revive box. Reborn reopens the round so GameEnd can run
 * again, and the counted fields keep that second report to the new progress only.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class GameManager : MonoSingletonBase<GameManager>
{
    public GameObject defaultCamera;
    /// <summary>
    /// The frame delta passed to GameData. It is forced to 0 while paused, so the mission timers,
    /// PassTime and the magic-bullet countdown all stop.
    /// </summary>
    private float deltaTime;
    /// <summary>
    /// True while IEGameEnd waits on a gift box. Only StopWaitForScoreBox clears it.
    /// </summary>
    private bool isWaitForScoreBox;
    // What an earlier end of this round, before a revive, already added to the cumulative counts.
    private int countedKill, countedCommon, countedFast, countedBig, countedRemote, countedHeadShoot, countedUseBullet;

    public override void Init()
    {

    }

    // Use this for initialization
    void Start()
    {
        defaultCamera.SetActive(false);

        //加载UI和Object
        WeaponData.Instance.Init();
        ResourceManager.Instance.LoadPrefab("GameScene", "ItemPool");
        ResourceManager.Instance.LoadPrefab("GameScene", "GameBoxPool");
        ResourceManager.Instance.LoadPrefab("GameScene", "PlayerController");
        GameUIManager.Instance.Init();
        GameUIManager.Instance.Show(UIBoxType.GamePlayerUI);
        // Runs after the PlayerController prefab is loaded because GameData's amulet setup adds
        // skill components to the player's game object.
        GameData.Instance.Init();//初始化游戏数据
        PlayerController.Instance.Init();//初始化玩家
        ZombieManager.Instance.Init();//初始化怪物
        ParticleManager.Instance.Init();//初始化特效管理器
        GrenadeManager.Instance.Init();
    }

    // Update is called once per frame
    void Update()
    {
        if (GameData.Instance.IsPause)
        {
            deltaTime = 0;
        }
        else
        {
            deltaTime = Time.deltaTime;
        }
        GameData.Instance.OnUpdate(deltaTime);

        // In a development build, P ends a running round as a win and O as a loss. Both skip every
        // real end condition.
        if (Debug.isDebugBuild && !GameData.Instance.IsGameEnd)
        {
            if (Input.GetKeyDown(KeyCode.P))
                GameEnd(true);
            else if (Input.GetKeyUp(KeyCode.O))
                GameEnd(false);
        }
    }

    //根据关卡中的任务ID类型，来返回评分
    private ScoreType GetScoreType(int gameScore, int zombieCount)
    {
        // Thresholds scale with zombieCount and the comparisons are strict. With 20, a score above
        // 500 is S, above 300 is A, above 260 is B and above 200 is C, so exactly 500 is only A.
        // With 0, any positive score is S.
        if (gameScore > zombieCount * 25)
        {
            return ScoreType.S;
        }
        else if (gameScore > zombieCount * 15)
        {
            return ScoreType.A;
        }
        else if (gameScore > zombieCount * 13)
        {
            return ScoreType.B;
        }
        else if (gameScore > zombieCount * 10)
        {
            return ScoreType.C;
        }
        else
        {
            return ScoreType.D;
        }
    }

    private ScoreType GetScoreType(float passTime, float killBossTime)
    {
        // Lower is better here. With killBossTime 100, under 80 is S, under 100 is A, under 130 is
        // B, under 150 is C, and anything else is D; exactly 80 falls to A.
        if (passTime < killBossTime * 0.8f)
        {
            return ScoreType.S;
        }
        else if (passTime < killBossTime * 1f)
        {
            return ScoreType.A;
        }
        else if (passTime < killBossTime * 1.3f)
        {
            return ScoreType.B;
        }
        else if (passTime < killBossTime * 1.5f)
        {
            return ScoreType.C;
        }
        else
        {
            return ScoreType.D;
        }
    }

    private void SetScoreType()
    {
        int levelId = PlayerData.Instance.GetCurrentLevelId();

        // Health rounds to the nearest integer, so 79.6 counts as 80.
        int hpScore = Mathf.RoundToInt(GameData.Instance.Hp);
        int gunLevelScore = 0;

        int recommendFire = UILevelData.Instance.GetRecommendFire(levelId);
        List<int> equipIdList = PlayerData.Instance.GetWeaponEquip();

        // Each equipped weapon at or above the level's recommended firepower adds 50.
        for(int i = 0;i<equipIdList.Count;i++)
        {
            if(PlayerData.Instance.GetGunLevel(equipIdList[i])>=recommendFire)
            {
                gunLevelScore += 50;
            }
        }

        // Headshots are taken out of the 10-point kills and scored at 20 each, so a headshot kill
        // is worth 20 and any other kill 10.
        int killScore = (GameData.Instance.KillCount - GameData.Instance.HeadShootCount) * 10;
        int headShootScore = GameData.Instance.HeadShootCount * 20;

        int propScore = GameData.Instance.UsePropCount * 100;

        // Props score 100 each up to 500, so five or more uses all score 500.
        propScore = propScore > 500 ? 500 : propScore;

        // Integer division keeps only full groups of five, so 23 kills give 20.
        int comboScore = GameData.Instance.KillCount / 5 * 5;

        float killBossTime = UILevelData.Instance.GetKillBossTime(levelId);
        int killBossTimeInt = Mathf.RoundToInt(killBossTime);

        int gameScore = 0;
        // Clear grades against the kills made. Protect swaps the player's health for the NPC's
        // and, like Stick, grades against the rounded target time used as the count. Example for
        // Clear: 80 health, two qualifying weapons, 30 kills of which 10 are headshots, and 2
        // props give 80+100+200+200+200+30 = 810, which is above 30*25 = 750, so S. A mission type
        // not listed leaves scoreType at the D set by GameEnd.
        switch (GameData.Instance.missionType)
        {
            case MissionType.Clear:
                gameScore = hpScore + gunLevelScore + killScore + headShootScore + propScore
                   + comboScore;
                GameData.Instance.scoreType = GetScoreType(gameScore, GameData.Instance.KillCount);
                break;
            case MissionType.Protect:
                int npcHpScore = Mathf.RoundToInt(NpcController.Instance.Hp);
                gameScore = npcHpScore + gunLevelScore + killScore + headShootScore + propScore
                    + comboScore;
                GameData.Instance.scoreType = GetScoreType(gameScore, killBossTimeInt);
                break;
            case MissionType.Stick:
                gameScore = hpScore + gunLevelScore + killScore + headShootScore + propScore
                    + comboScore;
                GameData.Instance.scoreType = GetScoreType(gameScore, killBossTimeInt);
                break;
            case MissionType.Beat:
                // Each prop use takes one second off the timed result, so 95 seconds with 3 props
                // grades as 92.
                float passTime = GameData.Instance.PassTime - GameData.Instance.UsePropCount;//计时最终时间,减去道具加的时间
                GameData.Instance.scoreType = GetScoreType(passTime, killBossTime);
                break;
        }
    }

    public void Reborn()
    {
        // Clearing the flag lets GameEnd run again in the same round and turns the debug keys in
        // Update back on.
        GameData.Instance.IsGameEnd = false;
        PlayerController.Instance.Reborn();
    }

    /// <summary>
    /// Can run more than once in one round after a revive. Each run adds to the cumulative counts
    /// only what came since the last run; the one-round counts get the round's whole result.
    /// </summary>
    public void GameEnd(bool isWin)
    {
        GameData.Instance.IsWin = isWin;
        PlayerController.Instance.GameEnd();
        EventLayerManager.Instance.SetEventLayer(EventLayer.Nothing);
        GameData.Instance.IsGameEnd = true;
        // Started before the score is computed. The coroutine's first step runs at once and reads
        // only IsWin, which is already set. The score box it opens comes after its two-second
        // wait, by which time SetScoreType below has run.
        StartCoroutine("IEGameEnd");
        // D is the default, so a loss always records D; a win overwrites it in SetScoreType.
        GameData.Instance.scoreType = ScoreType.D;
        if (isWin)
        {
            SetScoreType();//如果胜利，则计算评分

            //保存通过该关卡的评分，但是只会保留最高评分，评分最低为 0星级。0 - 3
            int chapter = PlayerData.Instance.GetCurrentSelectChapter();
            int difficulty = PlayerData.Instance.GetCurrentSelectDifficulty();
            int level = PlayerData.Instance.GetCurrentSelectLevel();

            //获取PlayerPrefs中保持的评分（-1）代表没有通过
            int savedGrade = PlayerData.Instance.GetLevelStarCount(chapter, difficulty, level);
            // Compared as the enum's integer value, so the saved number must use the same scale as
            // ScoreType.
            int grade = (int)GameData.Instance.scoreType;
            if (grade > savedGrade)
            {
                PlayerData.Instance.SetLevelStarCount(chapter, difficulty, level, grade);
            }

            // A new level unlocks only when the won level is the furthest unlocked one for this
            // chapter and difficulty; winning an earlier level unlocks nothing.
            if (level == PlayerData.Instance.GetCurrentUnLockLevel(chapter, difficulty))
            {
                PlayerData.Instance.UnlockNewLevel();
            }
            // Health at or above MaxHp counts as a full-health pass. The Hp setter never stores
            // more than MaxHp, so this means exactly full.
            if (GameData.Instance.Hp >= GameData.Instance.MaxHp)
            {
                AchievementCheckManager.Instance.Check(AchievementType.FullBloodPassLevel_Count,1);
                DailyCheckManager.Instance.Check(DailyType.FullBloodPassLevel_Count, 1);
            }

            DailyCheckManager.Instance.Check(DailyType.PassLevel_Count, 1);

            int curDifficulty = PlayerData.Instance.GetCurrentSelectDifficulty();
            int curChapter = PlayerData.Instance.GetCurrentSelectChapter();
            // Difficulties 1 to 3 each add their own pass count plus a per-chapter count for
            // chapters 1 to 3. Any other difficulty or chapter adds nothing here.
            switch (curDifficulty)
            {
                case 1:
                    AchievementCheckManager.Instance.Check(AchievementType.PassLevel_Common_Count, 1);
                    switch (curChapter)
                    {
                        case 1:
                            AchievementCheckManager.Instance.Check(AchievementType.PassLevel_Common_One_Count, 1);
                            break;
                        case 2:
                            AchievementCheckManager.Instance.Check(AchievementType.PassLevel_Common_Two_Count, 1);
                            break;
                        case 3:
                            AchievementCheckManager.Instance.Check(AchievementType.PassLevel_Common_Three_Count, 1);
                            break;
                    }
                    break;
                case 2:
                    AchievementCheckManager.Instance.Check(AchievementType.PassLevel_Difficult_Count, 1);
                    switch (curChapter)
                    {
                        case 1:
                            AchievementCheckManager.Instance.Check(AchievementType.PassLevel_Difficult_One_Count, 1);
                            break;
                        case 2:
                            AchievementCheckManager.Instance.Check(AchievementType.PassLevel_Difficult_Two_Count, 1);
                            break;
                        case 3:
                            AchievementCheckManager.Instance.Check(AchievementType.PassLevel_Difficult_Three_Count, 1);
                            break;
                    }
                    break;
                case 3:
                    AchievementCheckManager.Instance.Check(AchievementType.PassLevel_Nightmare_Count, 1);
                    switch (curChapter)
                    {
                        case 1:
                            AchievementCheckManager.Instance.Check(AchievementType.PassLevel_Nightmare_One_Count, 1);
                            break;
                        case 2:
                            AchievementCheckManager.Instance.Check(AchievementType.PassLevel_Nightmare_Two_Count, 1);
                            break;
                        case 3:
                            AchievementCheckManager.Instance.Check(AchievementType.PassLevel_Nightmare_Three_Count, 1);
                            break;
                    }
                    break;
            }

        }
        AchievementCheckManager.Instance.Check(AchievementType.UseProp_Count, GameData.Instance.UsePropCount);

        // These are deltas since the previous run. For example, 12 kills at a first loss report
        // 12, and 20 kills at the end after a revive report 8.
        AchievementCheckManager.Instance.Check(AchievementType.Kill_Count, GameData.Instance.KillCount - countedKill);
        AchievementCheckManager.Instance.Check(AchievementType.Kill_Common_Count, GameData.Instance.GetKillCount(ZombieType.Common) - countedCommon);
        AchievementCheckManager.Instance.Check(AchievementType.Kill_Fast_Count, GameData.Instance.GetKillCount(ZombieType.Fast) - countedFast);
        AchievementCheckManager.Instance.Check(AchievementType.Kill_Big_Count, GameData.Instance.GetKillCount(ZombieType.Big) - countedBig);
        AchievementCheckManager.Instance.Check(AchievementType.Kill_Remote_Count, GameData.Instance.GetKillCount(ZombieType.Remote) - countedRemote);

        AchievementCheckManager.Instance.Check(AchievementType.HeadShoot_Count, GameData.Instance.HeadShootCount);

        DailyCheckManager.Instance.Check(DailyType.Kill_Count, GameData.Instance.KillCount - countedKill);
        DailyCheckManager.Instance.Check(DailyType.HeadShoot_Count, GameData.Instance.HeadShootCount - countedHeadShoot);
        DailyCheckManager.Instance.Check(DailyType.UseBullet_Count, GameData.Instance.UseBulletCount - countedUseBullet);

        // Records the totals just reported so that the next run after a revive subtracts them.
        countedKill = GameData.Instance.KillCount;
        countedCommon = GameData.Instance.GetKillCount(ZombieType.Common);
        countedFast = GameData.Instance.GetKillCount(ZombieType.Fast);
        countedBig = GameData.Instance.GetKillCount(ZombieType.Big);
        countedRemote = GameData.Instance.GetKillCount(ZombieType.Remote);
        countedHeadShoot = GameData.Instance.HeadShootCount;
        countedUseBullet = GameData.Instance.UseBulletCount;

    }

    /// <summary>
    /// On a loss, the death event is sent and the player's death played first. Time then drops to a
    /// tenth of normal speed, and a tween eases it back to 1 over 0.3 seconds after a 0.1-second
    /// delay. WaitForSeconds counts scaled time.
    /// </summary>
    IEnumerator IEGameEnd()
    {
        if (!GameData.Instance.IsWin)
        {
            CollectInfoEvent.SendEvent(CollectInfoEventType.Dead,new string[] { "Level" ,PlayerData.Instance.GetCurrentLevelId().ToString() });
            PlayerController.Instance.Dead();
        }
        Time.timeScale = 0.1f;
        DOTween.To(() => Time.timeScale, x => Time.timeScale = x, 1, 0.3f).SetDelay(0.1f);
        yield return new WaitForSeconds(2);
        ParticleManager.Instance.HideBanLight();
        ParticleManager.Instance.HideGuangLight();
        if (GameData.Instance.IsWin)
        {
            //弹出评分
            //通关礼包
            isWaitForScoreBox = AutoGiftChecker.IsShowPassGift();
            while (isWaitForScoreBox)
            {
                yield return null;
            }

            //首次A类礼包
            isWaitForScoreBox = AutoGiftChecker.IsShowATypeBag(false);
            while (isWaitForScoreBox)
            {
                yield return null;
            }

            //三局首次失败B类礼包
            isWaitForScoreBox = AutoGiftChecker.IsShowBTypeBag();
            while (isWaitForScoreBox)
            {
                yield return null;
            }
            
            GameUIManager.Instance.Show(UIBoxType.ScoreBox);
        }
        else
        {
            //弹出复活界面
            GameUIManager.Instance.Show(UIBoxType.RebornBox);
        }
    }

    //结束等待ScoreBox界面Show
    public void StopWaitForScoreBox()
    {
        // Ends whichever gift wait loop in IEGameEnd is running. If no loop is running, the next
        // check overwrites the flag anyway.
        isWaitForScoreBox = false;
    }
}
