using System.IO;
using System.Linq;
using PririLix.Host;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.Tests
{
    /// <summary>Starts the game through the host's scene builders and plays it as the host's commands do.</summary>
    public static class Game
    {
        public static StringWriter Output;

        public static void Boot(bool fresh = true)
        {
            if (fresh) Fresh.Start();
            Output = new StringWriter();
            Debug.Output = Output.WriteLine;
            Scenes.Start();
            EngineLoop.Run(2f);
        }

        /// <summary>Runs one host command; returns what it printed.</summary>
        public static string Do(string command)
        {
            var writer = new StringWriter();
            new Commands(writer).Execute(command);
            return writer.ToString();
        }

        /// <summary>The profile as it was last saved (read back from PlayerPrefs).</summary>
        public static Data.UserData Saved { get { return Core.Modules.DataModule.GetData<Data.UserData>("PririLix_User"); } }

        public static GameObject Robot { get { return GameObject.FindWithTag("Player"); } }

        public static string Texts(string elementName)
        {
            var element = Commands.Find(elementName).First();
            return string.Join("|", element.GetComponentsInChildren<Text>().Select(t => t.text));
        }
    }
}
