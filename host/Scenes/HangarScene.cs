// The host's part of the scene files: scene_Hangar (build index 1). The lit hangar and the turning
// hatch under the robot (HangarLuke follows the robot's heading); MainModule spawns the robot and
// CameraModule makes the camera, so neither is here.
using UnityEngine;

namespace PririLix.Host
{
    public static class HangarScene
    {
        public static void Build()
        {
            Parts.Light();
            Parts.Child(null, "Hangar", Vector3.zero, mesh: true);
            Parts.Child(null, "HangarLuke", Vector3.zero, mesh: true).AddComponent<HangarLuke>();
        }
    }
}
