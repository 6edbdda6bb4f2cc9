/*
 * A window bound to the fight panel; it adds no members.
 */
using UnityEngine;
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.Fight
{
	public class WindowScore : BaseWindow<PanelFight>
	{
		public WindowScore()
		{
		}
	}
}
