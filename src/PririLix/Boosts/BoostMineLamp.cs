/*
 * Blinks the object's MeshRenderer every Timer seconds. Because lampState starts false, the first
 * expiry hides the renderer and the next one shows it again.
 */
using UnityEngine;

namespace PririLix.Boosts
{
    public class BoostMineLamp : MonoBehaviour
    {
        public float Timer;
        private bool lampState;
        private float timer;

        private void Start()
        {
            timer = Timer;
        }

        private void Update()
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                if (lampState)
                {
                    lampState = !lampState;
                    GetComponent<MeshRenderer>().enabled = true;
                    // Resetting to Timer instead of adding it drops any overshoot past zero, so
                    // each period can run up to one frame longer than Timer.
                    timer = Timer;
                }
                else
                {
                    lampState = !lampState;
                    GetComponent<MeshRenderer>().enabled = false;
                    timer = Timer;
                }
            }
        }
    }

}
