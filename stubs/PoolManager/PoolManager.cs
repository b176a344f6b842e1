// Stand-in for PathologicalGames' PoolManager: PoolManager.Pools["p"] (a pool is created the first
// time its name is asked for) and SpawnPool.Spawn/Despawn. Spawn gives a live instance of the
// prefab, reusing one that was despawned (made active again) or else instantiating a new one;
// Despawn deactivates an instance the pool spawned and keeps it for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key]
        {
            get
            {
                if (!pools.TryGetValue(key, out SpawnPool pool))
                {
                    pool = new SpawnPool();
                    pools.Add(key, pool);
                }
                return pool;
            }
        }
    }

    public class SpawnPool
    {
        // The prefab each instance was made from, and the instances despawned for each prefab.
        readonly Dictionary<Transform, GameObject> prefabs = new Dictionary<Transform, GameObject>();
        readonly Dictionary<GameObject, List<Transform>> despawned = new Dictionary<GameObject, List<Transform>>();
        readonly HashSet<Transform> spawned = new HashSet<Transform>();

        public Transform Spawn(GameObject prefab)
        {
            return Spawn(prefab, prefab.transform.position, prefab.transform.rotation);
        }

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            Transform instance = null;
            if (despawned.TryGetValue(prefab, out List<Transform> free))
            {
                free.RemoveAll(t => t == null);
                if (free.Count > 0)
                {
                    instance = free[free.Count - 1];
                    free.RemoveAt(free.Count - 1);
                }
            }
            if (instance == null)
            {
                instance = Object.Instantiate(prefab).transform;
                prefabs[instance] = prefab;
            }
            instance.position = pos;
            instance.rotation = rot;
            instance.gameObject.SetActive(true);
            spawned.Add(instance);
            return instance;
        }

        public void Despawn(Transform instance)
        {
            if (!spawned.Remove(instance))
            {
                return;
            }
            instance.gameObject.SetActive(false);
            if (!despawned.TryGetValue(prefabs[instance], out List<Transform> free))
            {
                free = new List<Transform>();
                despawned.Add(prefabs[instance], free);
            }
            free.Add(instance);
        }
    }
}
