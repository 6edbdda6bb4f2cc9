/*
 * Tags robot prefabs with the RobotID and BodyID that ResourcesModule's robot lookups match.
 */
using UnityEngine;

namespace PririLix.Core.Modules.Resources
{
    public class IdentifierRobot : MonoBehaviour
    {
        public int RobotID;
        public int BodyID;

        /// <summary>
        /// HideInInspector keeps this public field out of the inspector view, though Unity still
        /// serializes it.
        /// </summary>
        [HideInInspector]
        public int ProfileID;
    }
}
