/*
 * Holds the Text that shows total experience on the fight panel.
 */
using UnityEngine;
using UnityEngine.UI;
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.Fight
{
	public class TotalExpValue : BaseElement<PanelFight>
	{
		public Text Value;
		public TotalExpValue ()
		{
		}
	}
}
