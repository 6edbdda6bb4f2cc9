/*
 * A fight-panel navigation button that unblocks itself and marks itself initialized after the base
 * initialization.
 */
using UnityEngine;
using PririLix.Core.Modules;
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.Fight
{
	public class ButtonResume : BaseNavigateButton<PanelFight>
	{
		public ButtonResume ()
		{
		}

		protected override void Initialize(BasePanel panel) 
		{
			base.Initialize(panel);
			SetUnblock(true);
			isInitialized = true;
		}
	}
}
