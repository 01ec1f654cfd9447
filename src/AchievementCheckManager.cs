/*
 * Tracks progress on 24 achievements, each with up to three levels, by matching game events to
 * static achievement rows and writing counts into the player's save data. Init must run first. It
 * rebuilds the save data when the stored slot array is missing or the wrong size, builds a
 * type-by-level table of target counts, and collects the ids already finished. Check then finds
 * the slot whose current id belongs to the reported type. It adds to or replaces that slot's count
 * through UpdateState, which also raises the change event. The Refresh methods replace the slot
 * ids and the finished set after they change elsewhere.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementCheckManager : MonoSingletonBase<AchievementCheckManager>
{
    #region Fields

    private const int achiecementMaxLevel = 3;
    private const int achievementCount = 24;

    private int dataCount;
    private int[] currentIdArr;
    /// <summary>
    /// Indexed by achievement type minus one and level minus one. Each cell holds a target count,
    /// or -1 where the static data has no such level.
    /// </summary>
    private int[,] achievementMap = new int[achievementCount, achiecementMaxLevel];

    /// <summary>
    /// Holds achievement ids, not slot indexes, of slots flagged finished; Check skips these ids.
    /// </summary>
    HashSet<int> finishStateHashSet = new HashSet<int>();

    #endregion

    #region Public Methods

    public override void Init()
    {
        DontDestroyOnLoad(this.gameObject);

        // One less than the row count the data reports; rows 1 through dataCount are then read by
        // id.
        dataCount = AchievementData.Instance.GetDataRow() - 1;
        currentIdArr = PlayerData.Instance.GetAchievementCurrentId();

        // A slot array of any length other than 24 counts as absent and is rebuilt, which also
        // resets all counts, states and finished flags.
        if (currentIdArr == null || currentIdArr.Length == 0 || currentIdArr.Length != achievementCount)
        {
            CreateAchievement();
            currentIdArr = PlayerData.Instance.GetAchievementCurrentId();
        }

        for (int i = 0; i < achievementCount; i++)
        {
            for (int j = 0; j < achiecementMaxLevel; j++)
            {
                achievementMap[i, j] = -1;
            }
        }

        for (int i = 1; i <= dataCount; i++)
        {
            // A row with map index 5 and level 2 stores its target at [4, 1]. Levels absent from
            // the data stay -1.
            achievementMap[AchievementData.Instance.GetMapIndex(i) - 1, AchievementData.Instance.GetLevel(i) - 1] = AchievementData.Instance.GetTargetCount(i);
        }

        finishStateHashSet.Clear();
        // Finish flags are matched to ids by slot position, so this array is read in step with
        // currentIdArr.
        int[] finishStateArr = PlayerData.Instance.GetAchievementFinishState();
        if (finishStateArr != null)
        {
            for (int i = 0; i < finishStateArr.Length; i++)
            {
                if (finishStateArr[i] == 1)
                {
                    finishStateHashSet.Add(currentIdArr[i]);
                }
            }
        }
    }

    public void RefreshCurrentId(int[] idArr)
    {
        currentIdArr = idArr;
    }

    public void RefreshFinishState(int[] finishStateArr)
    {
        // Ids are looked up in currentIdArr as it is at call time, so when slot ids also change,
        // RefreshCurrentId must be called first.
        finishStateHashSet.Clear();
        if (finishStateArr != null)
        {
            for (int i = 0; i < finishStateArr.Length; i++)
            {
                if (finishStateArr[i] == 1)
                {
                    finishStateHashSet.Add(currentIdArr[i]);
                }
            }
        }
    }

    public void UpdateState(int index, int count)
    {
        PlayerData.Instance.SetAchievementCurrentCount(index, count);
        if (GameData.Instance.AchievementChangeEvent != null)
        {
            GameData.Instance.AchievementChangeEvent(index);
        }
    }

    public void Check(AchievementType achievementType, int count)
    {
        if (count <= 0)
        {
            return;
        }

        // Every row of the matching type is visited. The trailing break ends the inner loop after
        // its first pass, so id is always the row number i.
        for (int i = 1; i <= dataCount; i++)
        {
            if (AchievementData.Instance.GetMapIndex(i) == (int)achievementType)
            {
                for (int levelType = 1; levelType <= achiecementMaxLevel; levelType++)
                {
                    // A type with no level-1 target in the table is skipped entirely.
                    if (achievementMap[(int)achievementType - 1, levelType - 1] == -1)
                    {
                        break;
                    }
                    int id = i + levelType - 1;

                    if (finishStateHashSet.Contains(id))
                    {
                        break;
                    }

                    int currentCount = 0;
                    if (currentIdArr != null)
                    {
                        // Only a slot currently pointing at this row is updated, so counts build
                        // up only for each achievement's present level.
                        for (int index = 0; index < currentIdArr.Length; index++)
                        {
                            if (currentIdArr[index] == id)
                            {
                                currentCount = PlayerData.Instance.GetAchievementCurrentCount(index);
                                // Example: a stored 5 and a count of 3 give 8 for a cumulative
                                // achievement. A non-cumulative one stores 3, replacing the old
                                // value.
                                if (AchievementData.Instance.GetIsCumulative(id))
                                {
                                    currentCount += count;
                                    UpdateState(index, currentCount);
                                }
                                else
                                {
                                    UpdateState(index, count);
                                }
                            }
                        }
                    }
                    break;
                }
            }
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// 第一次创建成就状态
    /// </summary>
    private void CreateAchievement()
    {
        // Rows are taken in groups of three levels per achievement. With 72 rows this makes 24
        // slots, starting at ids 1, 4, 7 and so on.
        int row = AchievementData.Instance.GetDataRow() - 1;
        int length = row / 3;
        int[] idArr = new int[length];
        int[] countArr = new int[length];
        int[] stateArr = new int[length];
        //存储已完成和未完成的状态
        int[] finishStateArr = new int[length];
        for (int i = 1; i <= row; i++)
        {
            if (i % 3 == 1)
            {
                idArr[i / 3] = i;
                countArr[i / 3] = 0;
                stateArr[i / 3] = 0;
                finishStateArr[i / 3] = 0;
            }
        }

        PlayerData.Instance.SetAchievementCurrentId(idArr);
        PlayerData.Instance.SetAchievementCurrentCount(countArr);
        PlayerData.Instance.SetAchievementCurrentState(stateArr);
        PlayerData.Instance.SetAchievementFinishState(finishStateArr);
    }

    #endregion
}
