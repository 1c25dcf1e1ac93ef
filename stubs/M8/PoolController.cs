// Stand-in for M8's pool controller: named pools that hold prototypes by type name; Spawn makes an
// active copy of a prototype under the given parent. Spawned objects are never taken back, and the
// capacities are not enforced.
using System.Collections.Generic;
using UnityEngine;

namespace M8
{
    public class PoolDataManager
    {
        internal readonly Dictionary<string, Transform> prototypes = new Dictionary<string, Transform>();

        public string name { get; private set; }

        internal PoolDataManager(string name) { this.name = name; }

        /// <summary>Registers a prototype under its name; the capacities are kept but not enforced.</summary>
        public void AddType(Transform type, int startCapacity, int maxCapacity)
        {
            prototypes[type.name] = type;
        }
    }

    public static class PoolController
    {
        static readonly Dictionary<string, PoolDataManager> pools = new Dictionary<string, PoolDataManager>();

        /// <summary>The pool with this name, made when there is none yet.</summary>
        public static PoolDataManager CreatePool(string poolName)
        {
            if (!pools.TryGetValue(poolName, out PoolDataManager pool)) pools[poolName] = pool = new PoolDataManager(poolName);
            return pool;
        }

        /// <summary>
        /// An active copy of the pool's prototype of that type, named <paramref name="name"/> and
        /// placed under <paramref name="parent"/>; null when the pool or type is unknown.
        /// </summary>
        public static Transform Spawn(string poolName, string typeName, string name, Transform parent)
        {
            if (!pools.TryGetValue(poolName, out PoolDataManager pool)) return null;
            if (!pool.prototypes.TryGetValue(typeName, out Transform prototype) || !prototype) return null;
            Transform spawned = Object.Instantiate(prototype, parent);
            if (!string.IsNullOrEmpty(name)) spawned.name = name;
            spawned.gameObject.SetActive(true);
            return spawned;
        }
    }
}
