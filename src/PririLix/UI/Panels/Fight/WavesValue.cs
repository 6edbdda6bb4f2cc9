/*
 * Holds the Text that shows the wave count on the fight panel.
 */
using UnityEngine;
using UnityEngine.UI;
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.Fight
{
	public class WavesValue : BaseElement<PanelFight>
	{
		public Text Value;
		public WavesValue()
		{
		}
	}
}
