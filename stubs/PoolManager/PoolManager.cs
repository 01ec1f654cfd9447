// Stand-in for PoolManager (Path-o-logical Games): PoolManager.
namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }
}
