/*
 * Static entry point for playing, fading, pausing and stopping sounds through named SoundPool
 * children of one persistent GameObject. Awake collects the pools into a static list, so every
 * static call needs that Awake to have run first. Most calls forward to every pool whose PoolName
 * matches and log an error when none does. PauseAllSounds, UnPauseAll and StopAllSounds instead
 * walk every sound of every pool, and one FadeOutMusic overload acts on CurrentMusic.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PririLix.Core.Modules
{
    public class SoundManager : MonoBehaviour
    {
        public static Sound CurrentMusic;
        private static List<SoundPool> _pools;

        void Awake()
        {
            // Keeps the manager and its child pools alive across scene loads.
            DontDestroyOnLoad(gameObject);
            _pools = GetComponentsInChildren<SoundPool>().ToList();
        }

        public static void PlaySound(string name, bool loop)
        {
            var found = false;
            // Pool names need not be unique; each matching pool plays.
            foreach (var soundPool in _pools.Where(pool => pool.PoolName == name))
            {
                soundPool.PlaySound(loop);
                found = true;
            }
            if (!found)
                LogModule.LogError("Error of getting pool. Pool named " + name + " not found.");
        }

        public static GameObject Play3DSound(string name, Vector3 position, bool loop)
        {
            // Unlike the other name lookups, only the first matching pool is used and the object
            // it returns is handed back; null means no pool matched.
            foreach (var soundPool in _pools.Where(pool => pool.PoolName == name))
            {
                return soundPool.Play3DSound(position, loop);
            }
            LogModule.LogError("Error of getting pool. Pool named " + name + " not found.");
            return null;
        }

        public static void PlayMusic(string name, bool loop, float volume)
        {
            var found = false;
            foreach (var soundPool in _pools.Where(pool => pool.PoolName == name))
            {
                soundPool.PlayMusic(loop, volume);
                found = true;
            }
            if (!found)
                LogModule.LogError("Error of getting pool. Pool named " + name + " not found.");
        }

        public static void CrossfadeMusic(string name, bool loop, float volume, float crossfadeSpeed)
        {
            var found = false;
            foreach (var soundPool in _pools.Where(pool => pool.PoolName == name))
            {
                soundPool.CrossfadeMusic(loop, volume, crossfadeSpeed);
                found = true;
            }
            if (!found)
                LogModule.LogError("Error of getting pool. Pool named " + name + " not found.");
        }

        public static void FadeInMusic(string name, bool loop, float volume, float crossfadeSpeed)
        {
            var found = false;
            foreach (var soundPool in _pools.Where(pool => pool.PoolName == name))
            {
                soundPool.FadeInMusic(loop, volume, crossfadeSpeed);
                found = true;
            }
            if (!found)
                LogModule.LogError("Error of getting pool. Pool named " + name + " not found.");
        }

        public static void FadeOutMusic(string name, float volume, float crossfadeSpeed)
        {
            var found = false;
            foreach (var soundPool in _pools.Where(pool => pool.PoolName == name))
            {
                soundPool.FadeOutMusic(volume, crossfadeSpeed);
                found = true;
            }
            if (!found)
                LogModule.LogError("Error of getting pool. Pool named " + name + " not found.");
        }

        public static void FadeOutMusic(float volume, float crossfadeSpeed)
        {
            // Does nothing when CurrentMusic is null, and logs nothing.
            if (CurrentMusic != null)
            {
                CurrentMusic.Pool.FadeOutMusic(volume, crossfadeSpeed);
            }
        }

        public static void Volume(string name, float volume)
        {
            var found = false;
            foreach (var soundPool in _pools.Where(pool => pool.PoolName == name))
            {
                soundPool.Volume(volume);
                found = true;
            }
            if (!found)
                LogModule.LogError("Error of getting pool. Pool named " + name + " not found.");
        }

        public static void PauseAllSounds()
        {
            foreach (var p in _pools)
            {
                foreach (var s in p.Sounds)
                {
                    var sound = s.GetComponent<Sound>();
                    // Only sounds that are currently playing get paused, so UnPauseAll later
                    // resumes just these and leaves stopped sounds silent.
                    if (sound != null && sound.IsPlaying)
                    {
                        sound.Pause();
                    }
                }
            }
        }

        public static void UnPauseAll()
        {
            foreach (var p in _pools)
            {
                foreach (var s in p.Sounds)
                {
                    var sound = s.GetComponent<Sound>();
                    if (sound != null && sound.IsPaused)
                    {
                        sound.UnPause();
                    }
                }
            }
        }

        public static void StopSound(string name)
        {
            var found = false;
            foreach (var soundPool in _pools.Where(pool => pool.PoolName == name))
            {
                soundPool.StopSound();
                found = true;
            }
            if (!found)
                LogModule.LogError("Error of getting pool. Pool named " + name + " not found.");
        }

        public static void StopAllSounds()
        {
            // Each pooled object goes through Extensions.StopSound, which hands it to its own
            // Sound's pool; the returned reference is discarded.
            foreach (var obj in _pools.Select(soundPool => soundPool.GetComponent<SoundPool>()).SelectMany(pool => pool.Sounds))
            {
                obj.StopSound();
            }
        }
    }
}
