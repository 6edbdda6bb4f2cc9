/*
 * Shows or hides itself at startup from On, then appends each console message it receives to its
 * Text, one per line.
 */
using static PririLix.Messages.UI;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.Console
{
	public class PanelConsole : MonoBehaviour
	{
		public bool On;
		public Text Console;
		public PanelConsole()
		{
		}

		public void Awake()
		{
			this.gameObject.SetActive(On);
			ConsoleMessage.Subscribe(this.OnConsoleMessage);
		}

		private void OnConsoleMessage(string message)
		{
			this.Console.text += message + "\n\r";
		}
	}
}
