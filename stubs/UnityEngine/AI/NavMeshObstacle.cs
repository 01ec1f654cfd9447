// Stand-in for the Unity engine: NavMeshObstacle (does nothing beyond enabled).
namespace UnityEngine.AI
{
    public class NavMeshObstacle : Behaviour
    {
    }
}
