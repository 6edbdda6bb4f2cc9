// The host's part of the scene files: SoundManager with a SoundPool for each sound the code plays,
// and UnitManager with a UnitPool for each unit it spawns, by the names the code uses.
using System;
using PririLix.Core.Modules;
using UnityEngine;

namespace PririLix.Host
{
    public static class Pools
    {
        /// <summary>
        /// Sounds: clip length in seconds, sounds made at start, whether the pool may grow. Music and
        /// the alarm keep one sound: PlayMusic, Volume and StopSound work on the first one only.
        /// </summary>
        static readonly (string Name, float Seconds, int Count, bool Expand)[] Sounds =
        {
            ("Music_Load_Screen", 120f, 1, false),
            ("Music_Hangar_Loop", 120f, 1, false),
            ("Sound_Health_Alarm", 1f, 1, false),
            ("Sound_Click_Button", 0.2f, 2, true),
            ("Sound_Buy", 1f, 1, true),
            ("Sound_Weapon_Boost_Insert", 0.5f, 1, true),
            ("Sound_Reload_Weapon", 1f, 2, true),
            ("Sound_End_Count", 0.3f, 2, true),
            ("Sound_Boost_Magnetic_Wave", 2f, 1, true),
        };

        /// <summary>Units: objects made at start; every pool may grow (an empty pool hands out null).</summary>
        static readonly (string Name, int Count)[] UnitPools =
        {
            ("Player_Ammo_Machinegun", 20),
            ("Player_Ammo_Shotgun", 14),
            ("Player_Ammo_Rocketlauncher", 3),
            ("Player_Ammo_Gauss", 3),
            ("Bot_Ammo_Machinegun", 30),
            ("Bot_Ammo_Shotgun", 14),
            ("Impact_Pieces_Bullet", 10),
            ("Impact_Sparks_Bullet", 10),
            ("Impact_Pieces_Gauss", 3),
            ("Impact_Sparks_Gauss", 3),
            ("Rocket_Explosion", 3),
            (Units.Explosion, 2),
            (Units.ExplosionDecal, 2),
            ("Bot_FloatHUD", 2),
        };

        public static GameObject BuildSoundManager()
        {
            return Manager<SoundManager>("SoundManager", root =>
            {
                foreach (var s in Sounds)
                {
                    var prefab = Parts.Asset(s.Name);
                    Parts.Audio(prefab, s.Name, s.Seconds);
                    Pool<SoundPool>(root, s.Name, p => { p.PoolName = s.Name; p.Prefab = prefab; p.PreInstantiate = s.Count; p.IsAllowExpandPool = s.Expand; });
                }
            });
        }

        public static GameObject BuildUnitManager()
        {
            return Manager<UnitManager>("UnitManager", root =>
            {
                foreach (var u in UnitPools)
                    Pool<UnitPool>(root, u.Name, p => { p.PoolName = u.Name; p.Prefab = Units.Get(u.Name); p.PreInstantiate = u.Count; p.IsAllowExpandPool = true; });
            });
        }

        /// <summary>
        /// The manager is put together inactive and switched on at the end, so that the pools have
        /// their prefabs when they wake and the manager finds them all, even outside a scene load.
        /// </summary>
        static GameObject Manager<T>(string name, Action<GameObject> fill) where T : Component
        {
            var root = new GameObject(name);
            root.SetActive(false);
            root.AddComponent<T>();
            fill(root);
            root.SetActive(true);
            return root;
        }

        static void Pool<T>(GameObject root, string name, Action<T> set) where T : Component
        {
            Parts.Child(root, name, Vector3.zero).Add(set);
        }
    }
}
