using UnityEngine;

/// <summary>
/// The arrow that points at a zombie out of view; updated every frame by its ZombieItem.
/// </summary>
public class ZombieArrowManager : MonoBehaviour
{
    public void Init(Transform zombieTran)
    {
        throw new System.NotImplementedException();
    }

    public void OnUpdate(float deltaTime)
    {
        throw new System.NotImplementedException();
    }
}
