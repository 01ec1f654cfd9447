// Stand-in for PoolManager (Path-o-logical Games): SpawnPoolsDict.
using System.Collections.Generic;

namespace PathologicalGames
{
    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key]
        {
            get
            {
                SpawnPool pool;
                if (!pools.TryGetValue(key, out pool))
                {
                    throw new KeyNotFoundException("No SpawnPool named " + key);
                }
                return pool;
            }
            set { pools[key] = value; }
        }

        public void Add(SpawnPool pool)
        {
            // A second pool with the same name replaces the first here, whereas PoolManager keeps
            // the first and logs an error.
            pools[pool.poolName] = pool;
        }

        public bool Remove(SpawnPool pool)
        {
            SpawnPool current;
            if (pools.TryGetValue(pool.poolName, out current) && current == pool)
            {
                return pools.Remove(pool.poolName);
            }
            return false;
        }
    }
}
