/*
 * Plays every child particle system and this object's AudioSource together for Duration seconds,
 * then stops them and hands the object back through the Despawn extension. Awake caches the
 * components and stops them at once, so the effect stays quiet until StartEffects is called.
 */
using System.Collections;
using PririLix.Core.Modules;
using UnityEngine;

namespace PririLix.Effects
{
    public class EffectsController : MonoBehaviour {

        private ParticleSystem[] _particleSystems;
        private AudioSource _sound;
        public float Duration = 5;
    
        private void Awake()
        {
            _particleSystems = GetComponentsInChildren<ParticleSystem>();
            _sound = GetComponent<AudioSource>();
            StopEffects();
        }

        public void StartEffects()
        {
            StartCoroutine(PlayEffects());
        }

        private void StopEffects()
        {
            if (_particleSystems != null)
            {
                foreach (var system in _particleSystems)
                {
                    if (system != null)
                    {
                        system.Stop();
                    }
                }
            }
            if (_sound != null)
            {
                _sound.Stop();
            }
        }

        private IEnumerator PlayEffects()
        {
            if (_particleSystems != null)
            {
                foreach (var system in _particleSystems)
                {
                    system.Play();
                }
            }

            if (_sound != null)
            {
                _sound.Play();
            }
            // WaitForSeconds runs on scaled time: with Time.timeScale at 0.5, a Duration of 5
            // lasts 10 real seconds.
            yield return new WaitForSeconds(Duration);
            StopEffects();
            gameObject.Despawn();
        }
    }
}
