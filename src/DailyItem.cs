using UnityEngine;

/// <summary>
/// A daily mission row of MissionBox.
/// </summary>
public class DailyItem : MonoBehaviour
{
    public GetState getState;

    public void Init(int index)
    {
        throw new System.NotImplementedException();
    }
}
