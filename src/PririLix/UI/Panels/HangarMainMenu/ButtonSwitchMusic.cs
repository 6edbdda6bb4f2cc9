/*
 * Music toggle of the main menu. PanelHangarMainMenu switches the music volume through it and
 * tints its Image ActiveColor while music is on. Initialization calls SetUnblock(true).
 */
using PririLix.BaseClasses;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.HangarMainMenu
{
	public class ButtonSwitchMusic : BaseNavigateButton<PanelHangarMainMenu>
	{
		public Image Image;
		public Color NormalColor;
		public Color ActiveColor;

		#region Initialize

		protected override void Initialize(BasePanel panel)
		{
			base.Initialize(panel);

			SetUnblock(true);

			isInitialized = true;
		}

		#endregion
	}
}
