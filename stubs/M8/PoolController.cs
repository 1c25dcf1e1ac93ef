// Stand-in for M8's pool controller: named pools that hold prototypes by type name; Spawn makes an
// active copy of a prototype under the given parent. Spawned objects are never taken back; a type
// gives no more live copies than its max capacity.
using System.Collections.Generic;
using UnityEngine;

namespace M8
{
    public class PoolDataManager
    {
        internal readonly Dictionary<string, Transform> prototypes = new Dictionary<string, Transform>();
        internal readonly Dictionary<string, int> maxCapacities = new Dictionary<string, int>();
        internal readonly Dictionary<string, List<Transform>> spawned = new Dictionary<string, List<Transform>>();

        public string name { get; private set; }

        internal PoolDataManager(string name) { this.name = name; }

        /// <summary>Registers a prototype under its name with the most live copies it may give.</summary>
        public void AddType(Transform type, int startCapacity, int maxCapacity)
        {
            prototypes[type.name] = type;
            maxCapacities[type.name] = maxCapacity;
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
        /// placed under <paramref name="parent"/>; null when the pool or type is unknown or its live
        /// copies are at its max capacity.
        /// </summary>
        public static Transform Spawn(string poolName, string typeName, string name, Transform parent)
        {
            if (!pools.TryGetValue(poolName, out PoolDataManager pool)) return null;
            if (!pool.prototypes.TryGetValue(typeName, out Transform prototype) || !prototype) return null;
            if (!pool.spawned.TryGetValue(typeName, out List<Transform> live)) pool.spawned[typeName] = live = new List<Transform>();
            live.RemoveAll(t => !t);
            if (live.Count >= pool.maxCapacities[typeName]) return null;
            Transform spawned = Object.Instantiate(prototype, parent);
            live.Add(spawned);
            if (!string.IsNullOrEmpty(name)) spawned.name = name;
            spawned.gameObject.SetActive(true);
            return spawned;
        }
    }
}
