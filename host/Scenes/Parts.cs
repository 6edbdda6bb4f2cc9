// The host's part of the scene files: the small pieces that the prefab assets and the scenes are
// put together from (an asset root, a child at a place, a renderer, the legacy animation clips, an
// effect, a projectile, the light). Objects and Inspector values only; the game logic is the code's.
using System;
using PririLix.Effects;
using PririLix.Effects.Explosions;
using UnityEngine;

namespace PririLix.Host
{
    public static class Parts
    {
        /// <summary>Adds a component and sets its Inspector values.</summary>
        public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
        {
            var c = go.AddComponent<T>();
            set?.Invoke(c);
            return c;
        }

        /// <summary>A prefab root: an asset outside the scene.</summary>
        public static GameObject Asset(string name, int layer = Layers.Default)
        {
            var go = GameObject.CreateAsset(name);
            go.layer = layer;
            return go;
        }

        /// <summary>A child at a local position; parented first, so a child of an asset is part of it.</summary>
        public static GameObject Child(GameObject parent, string name, Vector3 position, bool mesh = false, int layer = Layers.Default)
        {
            var go = new GameObject(name) { layer = layer };
            if (parent != null) go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = position;
            if (mesh) go.AddComponent<MeshRenderer>();
            return go;
        }

        /// <summary>The sun of a 3D scene.</summary>
        public static void Light()
        {
            var light = Child(null, "Directional Light", Vector3.zero);
            light.transform.rotation = Quaternion.Euler(50f, -30f, 0f);
            light.AddComponent<Light>();
        }

        /// <summary>A blank clip of the given length in seconds.</summary>
        public static AudioClip Clip(string name, float seconds)
        {
            return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
        }

        /// <summary>An audio source that plays only when the code says so.</summary>
        public static AudioSource Audio(GameObject go, string clip, float seconds)
        {
            return go.Add<AudioSource>(a => { a.playOnAwake = false; a.clip = Clip(clip, seconds); });
        }

        /// <summary>The legacy Animation with the clips the robot scripts play: Idle (the default), Walk, Stop.</summary>
        public static Animation Animation(GameObject go)
        {
            var anim = go.AddComponent<Animation>();
            foreach (var (name, length, wrap) in new[] { ("Idle", 2f, WrapMode.Loop), ("Walk", 1f, WrapMode.Loop), ("Stop", 0.5f, WrapMode.ClampForever) })
            {
                var clip = new AnimationClip { name = name, length = length, wrapMode = wrap };
                anim.AddClip(clip, name);
                if (name == "Idle") anim.clip = clip;
            }
            return anim;
        }

        /// <summary>A particle system that waits for the code to play it.</summary>
        public static ParticleSystem Particles(GameObject parent, string name, float duration, bool loop = false)
        {
            return Child(parent, name, Vector3.zero).Add<ParticleSystem>(p => { p.duration = duration; p.loop = loop; p.playOnAwake = false; });
        }

        /// <summary>A pooled effect (EffectsController): particles and a sound for its duration, optionally a flash light.</summary>
        public static GameObject Effect(string name, float duration, bool flash = false)
        {
            var go = Asset(name);
            Particles(go, "Particles", duration);
            Audio(go, name, duration);
            go.Add<EffectsController>(e => e.Duration = duration);
            if (flash)
            {
                var light = Child(go, "FlashLight", Vector3.up).Add<Light>(l => { l.enabled = false; l.range = 20f; });
                go.Add<ExplosionFlashLight>(f => f.FlashLight = light);
            }
            Wiring.Wire(go);
            return go;
        }

        /// <summary>
        /// Makes go a projectile: it flies along its forward and hits what comes within 0.7 of
        /// ImpactPosition, just ahead of it; targets are the colliders on targetLayer, obstacles
        /// the level's colliders on Default. Rockets trail a smoke emitter; bullets have none
        /// (Ammo takes a null Smoke for none), so a projectile is not wired: every reference is set here.
        /// </summary>
        public static Ammo Projectile(GameObject go, int weaponId, float speed, float lifetime, int targetLayer)
        {
            Child(go, "Shell", Vector3.zero, mesh: true);
            var ammo = go.Add<Ammo>(a =>
            {
                a.WeaponID = weaponId;
                a.Speed = speed;
                a.Lifetime = lifetime;
                a.TargetMask = 1 << targetLayer;
                a.ObcastlesMask = 1 << Layers.Default;
                a.ImpactPosition = Child(go, "ImpactPosition", new Vector3(0f, 0f, 0.5f)).transform;
            });
            if (weaponId == 3) ammo.Smoke = Child(go, "Smoke", new Vector3(0f, 0f, -0.5f)).Add<ParticleEmitter>(e => e.emit = false).transform;
            return ammo;
        }
    }
}
