using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One stop of the player in a level: where the player stands (and faces, at the first stop) and
/// the zombie points that start there. ZombieManager builds these from the level string.
/// </summary>
public class PlayerPointStruct
{
    public bool firstPoint;
    public Vector3 pointValue;
    public Vector3 angleValue;
    public List<ZombiePointStruct> zombiePointList;
}
