/*
 * A fight-panel navigation button that unblocks itself and marks itself initialized after the base
 * initialization.
 */
using UnityEngine;
using PririLix.BaseClasses;
using PririLix.Core.Modules;

namespace PririLix.UI.Panels.Fight
{
	public class ButtonReplay : BaseNavigateButton<PanelFight>
	{
		public ButtonReplay ()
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
