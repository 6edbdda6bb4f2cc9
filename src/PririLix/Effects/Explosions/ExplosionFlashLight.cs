/*
 * On start, lights the flash for 0.2 seconds and then switches it off, but only when the user's
 * quality setting is High; at other levels the light is left untouched.
 */
using System.Collections;
using PririLix.Core.Modules;
using PririLix.Core.Modules.Settings;
using UnityEngine;

namespace PririLix.Effects.Explosions
{
    public class ExplosionFlashLight : MonoBehaviour
    {
        public Light FlashLight;
        
        void Start()
        {
            if (SettingsModule.User.Settings.QualityLevel == (int)QualityLevel.High)
            {
                StartCoroutine(Flash());
            }
        }

        IEnumerator Flash()
        {
            FlashLight.enabled = true;
            yield return new WaitForSeconds(0.2f);
            FlashLight.enabled = false;
        }
    }
}
