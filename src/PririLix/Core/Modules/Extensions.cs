/*
 * Extension methods that pass stop, volume and despawn requests from a GameObject to the pool
 * stored on its Sound or PoolUnit component. When the object is null they log an error and do
 * nothing. The single-argument forms return null once the pool reports that it took the object,
 * and return the object otherwise, so a caller can write the result back over its own reference.
 * The timed forms pass a delay and an optional callback through to the pool.
 */
using System;
using UnityEngine;

namespace PririLix.Core.Modules
{
    public static class Extensions
    {
        public static GameObject StopSound(this GameObject obj)
        {
            if (obj != null)
            {
                // Expects obj to carry a Sound component; the Pool on that component decides
                // whether the stop happened.
                return obj.GetComponent<Sound>().Pool.StopSound(obj) ? null : obj;
            }
            LogModule.LogError("Stop sound. Error! Sound object is null.");
            return null;
        }

        public static void StopSound(this GameObject obj, float timer)
        {
            if (obj != null)
            {
                obj.GetComponent<Sound>().Pool.StopSound(obj, timer, null);
            }
            else
            {
                LogModule.LogError("Stop sound. Error! Sound object is null.");
            }
        }

        public static void StopSound(this GameObject obj, float timer, Action callback)
        {
            if (obj != null)
            {
                obj.GetComponent<Sound>().Pool.StopSound(obj, timer, callback);
            }
            else
            {
                LogModule.LogError("Stop sound. Error! Sound object is null.");
            }
        }

        public static void SoundVolume(this GameObject obj, float volume)
        {
            if (obj != null)
            {
                // Sets the AudioSource volume of this one sound only, unlike SoundManager.Volume,
                // which addresses a named pool.
                obj.GetComponent<Sound>().SetVolume(volume);
            }
            else
            {
                LogModule.LogError("Set volume. Error! Sound object is null.");
            }
        }

        /// <summary>
        /// Same return rule as StopSound: null after the pool takes it back. An object without a
        /// PoolUnit (a rocket of the salvo) is destroyed instead.
        /// </summary>
        public static GameObject Despawn(this GameObject obj)
        {
            if (obj != null)
            {
                var unit = obj.GetComponent<PoolUnit>();
                if (unit == null) { UnityEngine.Object.Destroy(obj); return null; }
                return unit.Pool.Despawn(obj) ? null : obj;
            }
            LogModule.LogError("Despawn. Error! Object is null.");
            return null;
        }

        public static void Despawn(this GameObject obj, float timer)
        {
            if (obj != null)
            {
                var unit = obj.GetComponent<PoolUnit>();
                // Without a PoolUnit the object is destroyed after the same delay, using Unity's
                // delayed Destroy.
                if (unit == null) { UnityEngine.Object.Destroy(obj, timer); return; }
                unit.Pool.Despawn(obj, timer, null);
            }
            else
            {
                LogModule.LogError("Despawn. Error! Object is null.");
            }
        }

        public static void Despawn(this GameObject obj, float timer, Action callback)
        {
            if (obj != null)
            {
                // This form reads PoolUnit with no fallback, so the object must carry one.
                obj.GetComponent<PoolUnit>().Pool.Despawn(obj, timer, callback);
            }
            else
            {
                LogModule.LogError("Despawn. Error! Object is null.");
            }
        }
    }
}
