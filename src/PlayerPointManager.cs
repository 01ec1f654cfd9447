using PathologicalGames;
using UnityEngine;

/// <summary>
/// Runs one player stop of a level: moves the player there and starts its zombie points.
/// </summary>
public class PlayerPointManager : MonoBehaviour
{
    public void Init(PlayerPointStruct playerPoint)
    {
        if (playerPoint.firstPoint)
        {
            PlayerController.Instance.InitPosAngle(playerPoint.pointValue, playerPoint.angleValue);
        }
        else
        {
            // The zombies waiting at this stop are woken when the player arrives
            // (PlayerController.Update).
            PlayerController.Instance.MoveToPos(playerPoint.pointValue);
        }
        // The first spawn point of the stop starts the ones after it by its advance type.
        ZombieManager.Instance.NextZombiePoint();
        PoolManager.Pools["ItemPool"].Despawn(transform);
    }
}
