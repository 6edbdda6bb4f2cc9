/*
 * Holds the Text that shows the killed bots count on the fight panel.
 */
using UnityEngine;
using UnityEngine.UI;
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.Fight
{
	public class BotsKilledValue : BaseElement<PanelFight>
	{
		public Text Value;
		public BotsKilledValue ()
		{
		}
	}
}
