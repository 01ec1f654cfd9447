/*
 * Picks a weighted random reward prop for the current level and works out its count. Init loads
 * the level's prop ids and counts, reads three weights keyed by difficulty and score grade, and
 * sets a count multiplier for the grade. GetPropId stores its chosen index in propTypeIndex, which
 * GetPropCount then reads, so call it first.
 */
using UnityEngine;
using System.Text;

public class RewardManager : MonoSingletonBase<RewardManager>
{
    private int rateSumValue;
    private int[] propIdArr;
    private int[] propCountArr;
    private int[] propRateArr = new int[3];
    private int propTypeIndex;

    private float propCountPercent;

    public override void Init()
    {
        int tempLevelId = PlayerData.Instance.GetCurrentLevelId();

        propIdArr = UILevelData.Instance.GetRewardPropId(tempLevelId);
        propCountArr = UILevelData.Instance.GetRewardPropCount(tempLevelId);

        int tempDifficultyValue = PlayerData.Instance.GetCurrentSelectDifficulty();
        int tempScoreValue = (int)GameData.Instance.scoreType;

        StringBuilder sb = new StringBuilder();
        sb.Append(tempDifficultyValue);
        sb.Append(tempScoreValue);

        // The key is built from decimal digits: difficulty 2 with score value 3 gives "23", which
        // parses to 23.
        int tempIdValue = int.Parse(sb.ToString());

        propRateArr[0] = RewardData.Instance.GetProp1(tempIdValue);
        propRateArr[1] = RewardData.Instance.GetProp2(tempIdValue);
        propRateArr[2] = RewardData.Instance.GetProp3(tempIdValue);

        rateSumValue = 0;

        for (int i = 0; i < 3; i++)
        {
            rateSumValue += propRateArr[i];
        }

        // A grade not listed leaves propCountPercent at its previous value, which starts at 0.
        switch (GameData.Instance.scoreType)
        {
            case ScoreType.D:
                propCountPercent = 0.5f;
                break;
            case ScoreType.C:
                propCountPercent = 0.7f;
                break;
            case ScoreType.B:
                propCountPercent = 1f;
                break;
            case ScoreType.A:
                propCountPercent = 1.5f;
                break;
            case ScoreType.S:
                propCountPercent = 2f;
                break;
        }
    }

    public int GetPropId()
    {
        // This draws from 1 to rateSumValue. Example: with weights 50, 30, 20, a draw of 65 fails
        // at 50 and matches at 80, so the index is 1. If the sum is 0, no weight matches and the
        // previous index is kept.
        int tempProbabilityValue = Random.Range(1, rateSumValue + 1);
        float tempValue = 0;

        for (int i = 0; i < 3; i++)
        {
            tempValue += propRateArr[i];

            if (tempProbabilityValue <= tempValue)
            {
                propTypeIndex = i;
                break;
            }
        }

        return propIdArr[propTypeIndex];
    }

    public int GetPropCount()
    {
        int tempValue = 0;

        // Ids below 4 are scaled by the grade's multiplier, and other ids keep their listed count.
        // Example: count 3 at grade C gives 3 * 0.7 = 2.1, which rounds to 2.
        if (propIdArr[propTypeIndex] < 4)
        {
            tempValue = Mathf.RoundToInt(propCountArr[propTypeIndex] * propCountPercent);
        }
        else
        {
            tempValue = propCountArr[propTypeIndex];
        }

        return tempValue;
    }
}
