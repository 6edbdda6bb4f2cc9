/*
 * Holds the Text that shows total silver on the fight panel.
 */
using UnityEngine;
using UnityEngine.UI;
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.Fight
{
	public class TotalSilverValue : BaseElement<PanelFight>
	{
		public Text Value;
		public TotalSilverValue ()
		{
		}
	}
}
