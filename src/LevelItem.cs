using UnityEngine;

/// <summary>
/// A level button of LevelBox.
/// </summary>
public class LevelItem : MonoBehaviour
{
    public void Init()
    {
        throw new System.NotImplementedException();
    }

    public void SetData(int chapter, int level, int difficulty, bool isUnlock)
    {
        throw new System.NotImplementedException();
    }
}
