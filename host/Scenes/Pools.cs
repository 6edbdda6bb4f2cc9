using UnityEngine;

namespace PririLix.Host
{
    public static class Pools
    {
        public static GameObject BuildSoundManager() { return new GameObject("SoundManager"); }
        public static GameObject BuildUnitManager() { return new GameObject("UnitManager"); }
    }
}
