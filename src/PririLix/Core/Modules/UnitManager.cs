/*
 * Gathers the UnitPool components under this object into a static list, keeps the object across
 * scene loads and lets any code spawn by pool name or return every pooled unit. The list belongs
 * to whichever manager last ran Awake, and Spawn depends on it having been filled. A name with no
 * matching pool is logged and yields null, as does a pool that is full and cannot grow.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PririLix.Core.Modules
{
    public class UnitManager : MonoBehaviour {
    
        private static List<UnitPool> _pools;

        private void Awake() {
            DontDestroyOnLoad(gameObject);
            _pools = GetComponentsInChildren<UnitPool>().ToList();
        }

        public static GameObject Spawn(string name, Vector3 position, bool active) {

            // The loop returns on its first pass, so only the first pool with a matching name is
            // ever used.
            foreach (var pool in _pools.Where(pool => pool.PoolName == name)) {
                return pool.Spawn(position, active);
            }

            LogModule.LogError("Error of getting pool. Pool named " + name + " not found.");
            return null;
        }

        public static GameObject Spawn(string name, Vector3 position, Quaternion rotation, bool active) {

            foreach (var pool in _pools.Where(pool => pool.PoolName == name)) {
                return pool.Spawn(position, rotation, active);
            }

            LogModule.LogError("Error of getting pool. Pool named " + name + " not found.");
            return null;
        }

        public static void DespawnAll()
        {
            foreach (var poolUnit in _pools.Select(unitPool => unitPool.GetComponent<UnitPool>()).SelectMany(pool => pool.Units))
            {
                poolUnit.Despawn();
            }
        }
    }
}
