/*
 * A trigger that reacts when a collider on the EnemyControllers layer enters. It sends its Damage
 * to that object through Weapon.Damage and destroys itself; other layers are ignored.
 */
using UnityEngine;

namespace PririLix.Boosts
{
    public class BoostMine : MonoBehaviour
    {
        public float Damage { get; set; }

        private void OnTriggerEnter(Collider other)
        {
            int layer = LayerMask.NameToLayer("EnemyControllers");
            if (other.gameObject.layer != layer)
            {
                return;
            }

            Messages.Weapon.Damage.Send(other.gameObject, Damage);
            Destroy(gameObject);
        }
    }
}
