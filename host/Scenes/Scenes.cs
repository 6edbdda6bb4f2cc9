// The host's scene list (the build settings of the Unity player): build index 0 the bootstrap
// scene, 1 the hangar, 2 and 3 the battle maps (GameMapRow.SceneID).
using UnityEngine;

namespace PririLix.Host
{
    public static class Scenes
    {
        /// <summary>MainModule's four Inspector flags, from the command line.</summary>
        public static bool DevelopMode, SoundsOn, LogOn, ShowFPS;

        public static void Register()
        {
            EngineLoop.RegisterScene(0, "scene_Bootstrap", BootstrapScene.Build);
            EngineLoop.RegisterScene(1, "scene_Hangar", HangarScene.Build);
            EngineLoop.RegisterScene(2, "scene_Underground", () => BattleScene.Build(2));
            EngineLoop.RegisterScene(3, "scene_City", () => BattleScene.Build(3));
        }

        /// <summary>Registers the scenes and loads the first one, as the player does at start.</summary>
        public static void Start()
        {
            Register();
            EngineLoop.LoadSceneNow(0);
        }
    }
}
