// Stand-in for PoolManager (Path-o-logical Games): SpawnPool.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        private readonly List<Transform> spawned = new List<Transform>();
        private readonly Dictionary<string, List<Transform>> despawned = new Dictionary<string, List<Transform>>();
        private readonly Dictionary<Transform, string> prefabOf = new Dictionary<Transform, string>();

        private void Awake()
        {
            if (string.IsNullOrEmpty(poolName))
            {
                poolName = gameObject.name.Replace("(Clone)", "");
            }
            PoolManager.Pools.Add(this);
        }

        private void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        public Transform Spawn(string prefabName)
        {
            return Spawn(prefabName, transform);
        }

        public Transform Spawn(string prefabName, Transform parent)
        {
            Transform inst = TakeDespawned(prefabName);
            if (inst == null)
            {
                // A prefab the pool does not hold yet is loaded here from Resources by name,
                // whereas PoolManager spawns only prefabs the pool was given.
                GameObject go = Object.Instantiate(Resources.Load(prefabName)) as GameObject;
                if (go == null)
                {
                    Debug.LogError("SpawnPool " + poolName + ": no prefab " + prefabName);
                    return null;
                }
                go.name = prefabName;
                inst = go.transform;
                prefabOf[inst] = prefabName;
            }
            inst.SetParent(parent, false);
            spawned.Add(inst);
            inst.gameObject.SetActive(true);
            return inst;
        }

        public void Despawn(Transform instance)
        {
            if (instance == null || !spawned.Remove(instance))
            {
                Debug.LogError("SpawnPool " + poolName + ": cannot despawn an instance it did not spawn");
                return;
            }
            instance.gameObject.SetActive(false);
            instance.SetParent(transform, false);
            string prefabName = prefabOf[instance];
            List<Transform> list;
            if (!despawned.TryGetValue(prefabName, out list))
            {
                list = new List<Transform>();
                despawned[prefabName] = list;
            }
            list.Add(instance);
        }

        private Transform TakeDespawned(string prefabName)
        {
            List<Transform> list;
            if (!despawned.TryGetValue(prefabName, out list))
            {
                return null;
            }
            while (list.Count > 0)
            {
                Transform inst = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
                if (inst != null)
                {
                    return inst;
                }
                prefabOf.Remove(inst);
            }
            return null;
        }
    }
}
