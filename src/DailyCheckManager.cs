/*
 * Keeps six daily task counters in the player's save data and resets them once per calendar day.
 * Init compares the stored timestamp with the local clock. On a new day, or when no timestamp
 * exists, it rebuilds zeroed count and state arrays. Check then adds each reported amount to that
 * task's counter and raises the daily change event.
 */
using UnityEngine;
using System;

public class DailyCheckManager : MonoSingletonBase<DailyCheckManager>
{

    #region Fields

    const int dailyCount = 6;

    int[] dailyMap = new int[dailyCount];

    #endregion

    #region Public Methods
    public override void Init()
    {
        DontDestroyOnLoad(this.gameObject);

        string dateTimeText = PlayerData.Instance.GetDailyDateTime();
        if (!string.IsNullOrEmpty(dateTimeText))
        {
            // The timestamp is written and parsed in the current culture's format. Only the date
            // part is compared, so any earlier time on the same day keeps the counters.
            DateTime history = DateTime.Parse(dateTimeText);
            DateTime now = DateTime.Now;
            if (history.Day != now.Day || history.Month != now.Month || history.Year != now.Year)
            {
                CreateDaily();
            }
        }
        else
        {
            CreateDaily();
        }

        for (int i = 0; i < dailyCount; i++)
        {
            dailyMap[i] = DailyData.Instance.GetTargetCount(i + 1);
        }
    }

    private void CreateDaily()
    {
        PlayerData.Instance.SetDailyDateTime(System.DateTime.Now.ToString());

        // One array entry per data row after the first.
        int length = DailyData.Instance.GetDataRow() - 1;
        int[] countArr = new int[length];
        int[] stateArr = new int[length];

        for (int i = 0; i < length; i++)
        {
            countArr[i] = 0;
            stateArr[i] = 0;
        }

        PlayerData.Instance.SetDailyCurrentCount(countArr);
        PlayerData.Instance.SetDailyCurrentState(stateArr);
    }

    public void Check(DailyType dailyType, int count)
    {
        if (count <= 0)
        {
            return;
        }
        // Daily types start at 1 while save slots start at 0; non-positive counts were already
        // rejected above.
        int index = (int)dailyType - 1;
        int currentCount = PlayerData.Instance.GetDailyCurrentCount(index);
        currentCount += count;
        PlayerData.Instance.SetDailyCurrentCount(index, currentCount);

        if (GameData.Instance.DailyChangeEvent != null)
        {
            GameData.Instance.DailyChangeEvent(index);
        }
    }

    #endregion
}
