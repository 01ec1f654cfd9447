using UnityEngine;

/// <summary>
/// Runs one player stop of a level: moves the player there and starts its zombie points.
/// </summary>
public class PlayerPointManager : MonoBehaviour
{
    public void Init(PlayerPointStruct playerPoint)
    {
        throw new System.NotImplementedException();
    }
}
