using System;
using System.IO;
using System.Linq;
using System.Reflection;
using PririLix.Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PririLix.Tests
{
    /// <summary>
    /// Puts the code's static state back to new before a test: the engine loop, the simulated pointer,
    /// the random sequence, PlayerPrefs (in a folder of the test's own), the message channels and the
    /// static data holders, so a test does not depend on the tests that ran before it.
    /// </summary>
    public static class Fresh
    {
        static readonly Assembly Game = typeof(PririLix.Core.Modules.SettingsModule).Assembly;

        public static string Start()
        {
            var dir = Path.Combine(Path.GetTempPath(), "pririlix-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("PRIRILIX_DATA_PATH", dir);
            // The assets that live for the whole run are made before the instance ids start again, as
            // AIMotion seeds the random sequence with its id.
            Wiring.BlankSprite("Blank");
            Shader.Find("Standard");
            EngineLoop.Reset();
            UnityEngine.EventSystems.PointerSimulator.Reset();
            UnityEngine.Random.InitState(1);
            ResetStatics();
            return dir;
        }

        /// <summary>Forgets what is in memory, as a new run of the program would, and keeps the saved files.</summary>
        public static void ResetStatics()
        {
            PlayerPrefs.Reload();
            foreach (var type in Game.GetTypes())
            {
                if (type.IsGenericTypeDefinition) continue;
                if (type.Namespace == "PririLix.Messages")
                {
                    foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public))
                        f.SetValue(null, Activator.CreateInstance(f.FieldType));
                }
                else if (type.Name == "SettingsModule" || type.Name == "DataModule")
                {
                    foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic)
                                          .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.FieldType.IsValueType))
                        f.SetValue(null, null);
                }
            }
        }
    }
}
