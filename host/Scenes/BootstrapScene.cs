// Build index 0, loaded first: the persistent modules, the UI root, the sound and unit pools and
// the event system. The objects and the project's components only; the game logic is the code's.
using PririLix.Core.Modules;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PririLix.Host
{
    public static class BootstrapScene
    {
        public static void Build()
        {
            var main = new GameObject("Main");
            var mainModule = main.AddComponent<MainModule>();
            mainModule.DevelopMode = Scenes.DevelopMode;
            mainModule.SoundsOn = Scenes.SoundsOn;
            mainModule.LogOn = Scenes.LogOn;
            mainModule.ShowFPS = Scenes.ShowFPS;
            Prefabs.Fill(main.AddComponent<ResourcesModule>());
            main.AddComponent<AIWavesModule>();

            var sounds = Pools.BuildSoundManager();
            var units = Pools.BuildUnitManager();
            sounds.transform.SetParent(main.transform);
            units.transform.SetParent(main.transform);

            var eventSystem = new GameObject("EventSystem");
            eventSystem.AddComponent<EventSystem>();
            eventSystem.transform.SetParent(main.transform);

            var ui = UiBuilder.Build();
            Wiring.Wire(main);
            Wiring.Wire(ui);
        }
    }
}
