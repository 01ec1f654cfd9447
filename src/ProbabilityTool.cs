using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Weighted random choice.
/// </summary>
public class ProbabilityTool : SingletonBase<ProbabilityTool>
{
    /// <summary>
    /// Picks one key of the dictionary, each with a chance proportional to its weight.
    /// </summary>
    public int GetSingleRandNum(Dictionary<int, float> weightDict)
    {
        float total = 0f;
        foreach (float weight in weightDict.Values)
        {
            total += weight;
        }

        // The draw falls in the weight band of one key; a draw of exactly the total ends on the
        // last key.
        float rand = Random.Range(0f, total);
        int key = 0;
        foreach (KeyValuePair<int, float> pair in weightDict)
        {
            key = pair.Key;
            if (rand < pair.Value)
            {
                break;
            }
            rand -= pair.Value;
        }
        return key;
    }
}
