/*
 * Holds the Text that shows the score on the fight panel.
 */
using UnityEngine;
using UnityEngine.UI;
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.Fight
{
	public class ScoreValue : BaseElement<PanelFight>
	{
		public Text Value;
		public ScoreValue ()
		{
		}
	}
}
