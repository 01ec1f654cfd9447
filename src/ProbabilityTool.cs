using System.Collections.Generic;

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
        throw new System.NotImplementedException();
    }
}
