/*
 * High-quality button of the main menu. PanelHangarMainMenu sets the quality level through it and
 * tints its Image with ActiveColor or NormalColor. Initialization calls SetUnblock(true).
 */
using PririLix.BaseClasses;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.HangarMainMenu
{
	public class ButtonSelectHighGraphic : BaseNavigateButton<PanelHangarMainMenu>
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
