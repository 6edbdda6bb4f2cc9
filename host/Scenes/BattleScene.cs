// The host's part of the scene files: the battle maps (build index 2 "scene_Underground" and 3
// "scene_City"). What the code looks up there: the object tagged PlayerRespawns with its child
// points (MainModule.InitializeFight), the objects tagged AIRespawn (AIWavesModule), "Destroyed"
// (DestroyRobot), the Minimap (the camera's heading for MinimapElementsModule), and the ground, a
// collider for the touch aim's ray (ModuleRotationFightMode2); the stand-in's world is flat.
using System.Collections.Generic;
using UnityEngine;

namespace PririLix.Host
{
    public static class BattleScene
    {
        /// <summary>Per map: the player's respawn points and the bots' respawns, within AIMotion's roaming radius (130).</summary>
        static readonly Dictionary<int, (Vector3[] Player, Vector3[] AI)> Maps = new Dictionary<int, (Vector3[], Vector3[])>
        {
            [2] = (new[] { new Vector3(0f, 0f, -30f), new Vector3(-30f, 0f, 0f), new Vector3(30f, 0f, 0f), new Vector3(0f, 0f, 30f) },
                   new[] { new Vector3(-90f, 0f, -90f), new Vector3(90f, 0f, -90f), new Vector3(-90f, 0f, 90f), new Vector3(90f, 0f, 90f) }),
            [3] = (new[] { new Vector3(-20f, 0f, -20f), new Vector3(20f, 0f, -20f), new Vector3(0f, 0f, 25f) },
                   new[] { new Vector3(0f, 0f, 100f), new Vector3(-100f, 0f, 0f), new Vector3(100f, 0f, 0f), new Vector3(0f, 0f, -100f) }),
        };

        public static void Build(int sceneId)
        {
            var map = Maps[sceneId];
            Parts.Light();
            Parts.Child(null, "Ground", Vector3.zero, mesh: true)
                 .Add<BoxCollider>(c => { c.center = new Vector3(0f, -0.5f, 0f); c.size = new Vector3(300f, 1f, 300f); });

            var respawns = Parts.Child(null, "PlayerRespawns", Vector3.zero);
            respawns.tag = "PlayerRespawns";
            for (var i = 0; i < map.Player.Length; i++)
                Parts.Child(respawns, "Point" + (i + 1), map.Player[i]).transform.rotation = Quaternion.LookRotation(-map.Player[i]);

            for (var i = 0; i < map.AI.Length; i++)
                Parts.Child(null, "AIRespawn" + (i + 1), map.AI[i], mesh: true, layer: Layers.Spawners).tag = "AIRespawn";

            Parts.Child(null, "Destroyed", Vector3.zero, layer: Layers.Destroyed);

            // The radar: Minimap turns with the camera's heading; its camera sees only the Minimap layer.
            var minimap = Parts.Child(null, "Minimap", Vector3.zero, layer: Layers.Minimap);
            minimap.AddComponent<Minimap>();
            var camera = Parts.Child(minimap, "MinimapCamera", new Vector3(0f, 200f, 0f), layer: Layers.Minimap);
            camera.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
            camera.Add<Camera>(c => { c.orthographic = true; c.orthographicSize = 150f; c.cullingMask = 1 << Layers.Minimap; c.depth = 1f; });
        }
    }
}
