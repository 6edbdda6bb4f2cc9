// The host's part of the scene files: the prefab assets that ResourcesModule's Inspector lists hold
// (player robots, wrecks, weapons, bots, boosts, ammo, sprites, textures), made from DataModule's
// tables. Objects, components and the Inspector values the code needs; the game logic is the code's.
using System;
using System.Collections.Generic;
using System.Linq;
using PririLix.AI;
using PririLix.Boosts;
using PririLix.Common;
using PririLix.Core.Modules;
using PririLix.Core.Modules.Resources;
using PririLix.Effects.Boosts;
using PririLix.Player.Modules;
using PririLix.Tools;
using PririLix.Weapons;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.Host
{
    public static class Prefabs
    {
        // A robot: a capsule (the stand-in's sphere of radius 3 about y = 3) on its controller
        // layer, the head at y = 5 with the four weapon mounts. Muzzles and lasers sit beyond the
        // robot's own collider plus Ammo's 0.7 hit radius, so shots do not hit their shooter.
        static readonly Vector3 HeadPosition = new Vector3(0f, 5f, 0f);
        static readonly Vector3[] Slots = { new Vector3(-2.2f, -0.5f, 1f), new Vector3(2.2f, -0.5f, 1f), new Vector3(-2.2f, 0.8f, 0.5f), new Vector3(2.2f, 0.8f, 0.5f) };
        static readonly Vector3[] Lasers = { new Vector3(-2.2f, -0.5f, 3f), new Vector3(2.2f, -0.5f, 3f) };
        static readonly (string Name, Vector3 Position)[] WreckParts =
        {
            ("Head", new Vector3(0f, 5f, 0f)), ("ArmLeft", new Vector3(-2.2f, 4.5f, 0f)), ("ArmRight", new Vector3(2.2f, 4.5f, 0f)),
            ("LegLeft", new Vector3(-1f, 1.5f, 0f)), ("LegRight", new Vector3(1f, 1.5f, 0f))
        };

        /// <summary>
        /// AIMotion heads for the player from this wave on (the script's default, 5, has the bots
        /// of waves 1 to 4 roam the map instead).
        /// </summary>
        const int PlayerVisibleOnWave = 1;

        /// <summary>Assets that several prefabs refer to.</summary>
        class Kit
        {
            public GameObject Aim, Medicine, MagneticWave, Sparks, BotMachinegun, BotShotgun, BotRocketlauncher;
        }

        public static void Fill(ResourcesModule r)
        {
            Layers.Register();
            var kit = new Kit
            {
                Aim = Aim(),
                Medicine = Effect("Effect_Medicine", true),
                MagneticWave = Effect("Effect_MagneticWave", true),
                Sparks = Effect("Effect_MagneticWaveSparks", false),
                BotMachinegun = BotWeapon("Bot_Machinegun"),
                BotShotgun = BotWeapon("Bot_Shotgun"),
                BotRocketlauncher = BotWeapon("Bot_Rocketlauncher"),
            };
            var robots = DataModule.Bodies.Select(b => (b.RobotID, b.BodyID)).Distinct().ToList();
            var bots = DataModule.BotProfiles.Select(p => (p.BotID, p.BodyID)).Distinct().ToList();

            r.PlayerRobots = robots.Select(k => PlayerRobot(k.RobotID, k.BodyID, kit)).ToList();
            // ModuleDamage asks for the player's wreck by RobotID * 1000, the ids the bots use.
            r.PlayerDestroyedRobots = robots.Select(k => Wreck(k.RobotID * 1000, k.BodyID)).ToList();
            r.Bots = bots.Select(k => Bot(k.BotID, k.BodyID, kit)).ToList();
            r.DestroyedBots = bots.Select(k => Wreck(k.BotID, k.BodyID)).ToList();
            r.Weapons = DataModule.Weapons.GroupBy(w => w.WeaponID).Select(g => Weapon(g.Key, g.First().Name)).ToList();
            r.PlayerAmmo = Units.PlayerAmmo.Select(Units.Get).ToList();
            r.BotsAmmo = Units.BotsAmmo.Select(Units.Get).ToList();
            // The code asks GetBoostPrefab for 1, the rocket salvo (ModuleBoostsControl.OnRocketVoley),
            // and 2, a mine (ModuleBoostsControl.Mines).
            r.BoostsPrefab = new List<GameObject> { RocketVolley(), Mine() };
            r.Sprites = Enum.GetValues(typeof(SpriteType)).Cast<SpriteType>()
                            .Select(t => new ResourcesModule.SpriteContainer { Type = t, Sprite = Wiring.BlankSprite(t.ToString()) }).ToList();
            // AISkinner asks GetTextureByID for the bot profiles' SkinID, from 0.
            r.Textures = Enumerable.Range(0, DataModule.BotProfiles.Max(p => p.SkinID) + 1)
                                   .Select(id => Wiring.BlankTextureNamed("BotSkin_" + id)).ToList();
            r.Materials = new List<Material>();
        }

        /// <summary>Root with collider and animation, legs, and the head with Slot1..Slot4.</summary>
        static GameObject Frame(string name, int layer)
        {
            var go = Parts.Asset(name, layer);
            go.Add<CapsuleCollider>(c => { c.center = new Vector3(0f, 3f, 0f); c.radius = 2f; c.height = 6f; });
            Parts.Animation(go);
            Parts.Child(go, "Legs", new Vector3(0f, 1.5f, 0f), mesh: true);
            var head = Parts.Child(go, "Head", HeadPosition, mesh: true);
            for (var i = 0; i < Slots.Length; i++) Parts.Child(head, "Slot" + (i + 1), Slots[i]);
            return go;
        }

        /// <summary>The player's robot: PlayerModel's modules on the root (the "Body"), tag Player.</summary>
        static GameObject PlayerRobot(int robotId, int bodyId, Kit kit)
        {
            var go = Frame("Robot_" + robotId + "_" + bodyId, Layers.PlayerController);
            go.tag = "Player";
            var head = Utils.FindInChildrenByName(go, "Head");
            var lasers = Lasers.Select((p, i) => Parts.Child(head, "Laser" + (i + 1), p).transform).ToArray();
            var minimap = Parts.Child(go, "MinimapElements", new Vector3(0f, 20f, 0f), layer: Layers.Minimap);
            Parts.Child(minimap, "Arrow", Vector3.zero, mesh: true, layer: Layers.Minimap);

            go.Add<IdentifierRobot>(i => { i.RobotID = robotId; i.BodyID = bodyId; });
            go.AddComponent<Rigidbody>();
            go.Add<AudioSource>(a => a.playOnAwake = false);
            go.Add<LineRenderer>(l => l.enabled = false);
            go.AddComponent<ModuleInitializer>();
            // A drag of 500 pixels turns the hangar robot by about 60 degrees.
            go.Add<ModuleControlHangarMode1>(m =>
            {
                m.RotationSpeed = 10f;
                m.HorizontalSwipeSensitivity = 30f;
                m.VerticalSwipeSensitivity = 2f;
                m.verticalAngleMin = 5f;
                m.verticalAngleMax = 40f;
            });
            go.Add<ModuleMotionFightMode1>(m => { m.BodyRotationSpeed = 360f; m.AnimCoeff = 8f; });
            go.Add<ModuleMotionFightMode2>(m => { m.BodyRotationSpeed = 360f; m.AnimCoeff = 8f; });
            go.Add<ModuleRotationFightMode1>(m => { m.HeadRotationSpeed = 360f; m.SwipeSensitivity = 10f; m.Head = head; });
            go.Add<ModuleRotationFightMode2>(m => { m.HeadRotationSpeed = 360f; m.SwipeSensitivity = 10f; m.Head = head; m.AimPrefab = kit.Aim; });
            go.AddComponent<ModuleWeaponControl>();
            go.Add<ModuleBoostsControl>(m =>
            {
                m.MedicineEffectPrefab = kit.Medicine;
                m.MagneticWaveEffectPrefab = kit.MagneticWave;
                m.LaserPos1 = lasers[0];
                m.LaserPos2 = lasers[1];
            });
            // ModuleRobotPainter reads Skins[SkinID - 1].
            go.Add<ModuleRobotPainter>(m => m.Skins = DataModule.Skins.Where(s => s.RobotID == robotId).OrderBy(s => s.SkinID)
                                                                  .Select(s => Wiring.BlankTextureNamed("Robot" + robotId + "_Skin" + s.SkinID)).ToList());
            go.AddComponent<ModuleDamage>();
            go.Add<MinimapElementsModule>(m => m.MinimapElements = minimap);
            Wiring.Wire(go);
            return go;
        }

        /// <summary>A bot of BotProfiles: the AI scripts on the root, on layer EnemyControllers.</summary>
        static GameObject Bot(int botId, int bodyId, Kit kit)
        {
            var go = Frame("Bot_" + botId + "_" + bodyId, Layers.EnemyControllers);
            var head = Utils.FindInChildrenByName(go, "Head");
            var canvas = Parts.Child(go, "HealthBarCanvas", new Vector3(0f, 8f, 0f));
            canvas.tag = "AIHealthBar";
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<AIHealthBar>();
            canvas.AddComponent<CameraFacingBillboard>();
            var bar = Parts.Child(canvas, "HealthBar", Vector3.zero).Add<Image>(i => i.color = Color.red);
            Parts.Child(go, "MinimapMarker", new Vector3(0f, 20f, 0f), mesh: true, layer: Layers.Minimap);

            go.Add<IdentifierRobot>(i => { i.RobotID = botId; i.BodyID = bodyId; });
            go.Add<NavMeshAgent>(a => { a.radius = 2f; a.height = 6f; });
            go.Add<AIMotion>(m => m.PlayerVisibleOnWave = PlayerVisibleOnWave);
            go.Add<AIHeadRotation>(h => { h.Head = head; h.HeadRotationSpeed = 90f; });
            go.Add<AIWeapon>(w =>
            {
                w.On = true;
                w.MachinegunPrefab = kit.BotMachinegun;
                w.ShotgunPrefab = kit.BotShotgun;
                w.RocketlauncherPrefab = kit.BotRocketlauncher;
                w.MachinegunAmmoPrefab = Units.Get(Units.BotsAmmo[0]);
                w.ShotgunAmmoPrefab = Units.Get(Units.BotsAmmo[1]);
                w.RocketlauncherAmmoPrefab = Units.Get(Units.BotsAmmo[2]);
            });
            go.Add<AIDamage>(d => d.HealthBar = bar);
            go.AddComponent<AISkinner>();
            go.Add<AIBoosts>(b => b.MagneticWaveSparks = kit.Sparks);
            Wiring.Wire(go);
            return go;
        }

        /// <summary>
        /// A wreck: DestroyRobot blows it apart on its first frame (explosion and decal from the
        /// pools, the parts with their rigidbodies flung under "Destroyed"); AISkinner gives it the
        /// bot's skin. The parts are heavy and damped, so they settle near the wreck.
        /// </summary>
        static GameObject Wreck(int robotId, int bodyId)
        {
            var go = Parts.Asset("Wreck_" + robotId + "_" + bodyId);
            Parts.Child(go, "Hull", new Vector3(0f, 2f, 0f), mesh: true);
            foreach (var (name, position) in WreckParts)
                Parts.Child(go, name, position, mesh: true).Add<Rigidbody>(b => { b.mass = 500f; b.drag = 1f; });
            go.Add<IdentifierRobot>(i => { i.RobotID = robotId; i.BodyID = bodyId; });
            go.Add<DestroyRobot>(d => { d.ExplosionPrefabName = Units.Explosion; d.ExplosionDecalPrefabName = Units.ExplosionDecal; });
            go.AddComponent<AISkinner>();
            Wiring.Wire(go);
            return go;
        }

        /// <summary>A gun: the barrel, the muzzle flash (off until a shot) and the ammo start point.</summary>
        static GameObject Gun(string name)
        {
            var go = Parts.Asset(name);
            Parts.Child(go, "Barrel", new Vector3(0f, 0f, 1.2f), mesh: true);
            var flash = Parts.Child(go, "Flash", new Vector3(0f, 0f, 2.6f), mesh: true);
            flash.SetActive(false);
            var start = Parts.Child(go, "AmmoStartPosition", new Vector3(0f, 0f, 2.5f));
            go.Add<Gun>(g => { g.Flash = flash; g.AmmoStartPosition = start; });
            return go;
        }

        /// <summary>The player's weapon of WeaponID, named as in the data.</summary>
        static GameObject Weapon(int weaponId, string name)
        {
            var go = Gun(name);
            go.Add<IdentifierWeapon>(i => i.WeaponID = weaponId);
            Wiring.Wire(go);
            return go;
        }

        /// <summary>A bot's weapon: AIWeapon plays its AudioSource; AIWeaponSkinner paints it.</summary>
        static GameObject BotWeapon(string name)
        {
            var go = Gun(name);
            Parts.Audio(go, name, 1f);
            go.AddComponent<AIWeaponSkinner>();
            Wiring.Wire(go);
            return go;
        }

        /// <summary>Rocket salvo: four rockets that ModuleBoostsControl gives speed and damage.</summary>
        static GameObject RocketVolley()
        {
            var go = Parts.Asset("Boost_RocketVolley");
            for (var i = 0; i < 4; i++)
                Parts.Projectile(Parts.Child(go, "Rocket" + (i + 1), new Vector3(-1.5f + i, i == 1 || i == 2 ? 0.5f : 0f, 0f)), 3, 40f, 3f, Layers.EnemyControllers);
            return go;
        }

        /// <summary>
        /// A mine: thrown with a rigidbody (heavy and damped, so it lands near the robot), a
        /// trigger that BoostMine answers for bots, and a blinking lamp.
        /// </summary>
        static GameObject Mine()
        {
            var go = Parts.Asset("Boost_Mine", Layers.PlayerProjectiles);
            Parts.Child(go, "Lamp", new Vector3(0f, 0.3f, 0f), mesh: true).Add<BoostMineLamp>(l => l.Timer = 0.5f);
            go.Add<Rigidbody>(b => { b.mass = 10f; b.drag = 0.5f; });
            go.Add<SphereCollider>(c => { c.isTrigger = true; c.radius = 1.5f; });
            go.AddComponent<BoostMine>();
            Wiring.Wire(go);
            return go;
        }

        /// <summary>A boost effect; a BoostEffect one removes itself after ten seconds.</summary>
        static GameObject Effect(string name, bool selfDestroying)
        {
            var go = Parts.Asset(name);
            Parts.Particles(go, "Particles", 2f, loop: true).playOnAwake = true;
            if (selfDestroying) go.AddComponent<BoostEffect>();
            return go;
        }

        /// <summary>The touch aim of control mode 2 with its two reload bars (AimFightMode2).</summary>
        static GameObject Aim()
        {
            var go = Parts.Asset("Aim");
            go.AddComponent<RectTransform>();
            go.AddComponent<AimFightMode2>();
            Wiring.Wire(go);
            return go;
        }
    }
}
