/*
 * Tags weapon prefabs with the WeaponID that ResourcesModule.OnGetWeaponPrefab matches.
 */
using UnityEngine;

namespace PririLix.Core.Modules.Resources
{
    public class IdentifierWeapon : MonoBehaviour
    {
        public int WeaponID;
    }
}
