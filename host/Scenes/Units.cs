// The host's part of the scene files: the prefab assets of what the code spawns from UnitManager's
// pools by name (projectiles, impacts, explosions, the wreck's decal, the "+N Exp" text). The
// projectiles are also ResourcesModule's PlayerAmmo and BotsAmmo.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.Host
{
    public static class Units
    {
        /// <summary>Pool names of the player's projectiles by WeaponID (ModuleWeaponControl.Fire).</summary>
        public static readonly string[] PlayerAmmo = { "Player_Ammo_Machinegun", "Player_Ammo_Shotgun", "Player_Ammo_Rocketlauncher", "Player_Ammo_Gauss" };

        /// <summary>The bots' projectiles by weapon id 1..3 (AIWeapon: machine gun, shotgun, rocket launcher).</summary>
        public static readonly string[] BotsAmmo = { "Bot_Ammo_Machinegun", "Bot_Ammo_Shotgun", "Bot_Ammo_Rocketlauncher" };

        /// <summary>What DestroyRobot spawns (its Inspector names, set on the wrecks).</summary>
        public const string Explosion = "Robot_Explosion", ExplosionDecal = "Robot_Explosion_Decal";

        static readonly Dictionary<string, Func<string, GameObject>> Recipes = new Dictionary<string, Func<string, GameObject>>
        {
            // Speeds and lifetimes: a bullet reaches beyond the bots' AttackDistance (40), a pellet about as far.
            ["Player_Ammo_Machinegun"] = n => Ammo(n, 1, 80f, 1f, Layers.EnemyControllers),
            ["Player_Ammo_Shotgun"] = n => Ammo(n, 2, 60f, 0.7f, Layers.EnemyControllers),
            ["Player_Ammo_Rocketlauncher"] = n => Ammo(n, 3, 40f, 2f, Layers.EnemyControllers),
            ["Player_Ammo_Gauss"] = n => Ammo(n, 4, 150f, 0.6f, Layers.EnemyControllers),
            ["Bot_Ammo_Machinegun"] = n => Ammo(n, 1, 80f, 1f, Layers.PlayerController),
            ["Bot_Ammo_Shotgun"] = n => Ammo(n, 2, 60f, 0.7f, Layers.PlayerController),
            ["Bot_Ammo_Rocketlauncher"] = n => Ammo(n, 3, 40f, 2f, Layers.PlayerController),
            ["Impact_Pieces_Bullet"] = n => Parts.Effect(n, 1f),
            ["Impact_Sparks_Bullet"] = n => Parts.Effect(n, 1f),
            ["Impact_Pieces_Gauss"] = n => Parts.Effect(n, 1f),
            ["Impact_Sparks_Gauss"] = n => Parts.Effect(n, 1f),
            ["Rocket_Explosion"] = n => Parts.Effect(n, 2f, flash: true),
            [Explosion] = n => Parts.Effect(n, 3f, flash: true),
            [ExplosionDecal] = Decal,
            ["Bot_FloatHUD"] = FloatHud,
        };

        static readonly Dictionary<string, GameObject> Built = new Dictionary<string, GameObject>();

        /// <summary>The asset of that name, made once and again after the engine has dropped it.</summary>
        public static GameObject Get(string name)
        {
            if (!Built.TryGetValue(name, out var asset) || asset == null) Built[name] = asset = Recipes[name](name);
            return asset;
        }

        static GameObject Ammo(string name, int weaponId, float speed, float lifetime, int targetLayer)
        {
            var go = Parts.Asset(name);
            Parts.Projectile(go, weaponId, speed, lifetime, targetLayer);
            return go;
        }

        /// <summary>The scorch mark left where a robot blew up.</summary>
        static GameObject Decal(string name)
        {
            var go = Parts.Asset(name, Layers.IgnoreAll);
            Parts.Child(go, "Decal", Vector3.zero, mesh: true, layer: Layers.IgnoreAll);
            return go;
        }

        /// <summary>The floating "+N Exp" text: a RectTransform with FloatHUD and its Label.</summary>
        static GameObject FloatHud(string name)
        {
            var go = Parts.Asset(name);
            go.AddComponent<RectTransform>();
            var label = Parts.Child(go, "Label", Vector3.zero).Add<Text>(t => { t.fontSize = 28; t.alignment = TextAnchor.MiddleCenter; });
            go.Add<FloatHUD>(f => f.Label = label);
            return go;
        }
    }
}
