/*
 * Destroys its GameObject Delay seconds after Start runs.
 */
using UnityEngine;

namespace PririLix.Common
{
    public class DelayedDestroy : MonoBehaviour
    {
        public float Delay;

        private void Start()
        {
            Object.Destroy(gameObject, Delay);
        }
    }
}
