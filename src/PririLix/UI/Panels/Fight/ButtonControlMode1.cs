/*
 * A fight-panel navigation button with an image and normal and active colors; on initialization it
 * unblocks itself and marks itself initialized.
 */
using UnityEngine;
using UnityEngine.UI;
using PririLix.BaseClasses;
using PririLix.Core.Modules;

namespace PririLix.UI.Panels.Fight
{
	public class ButtonControlMode1 : BaseNavigateButton<PanelFight>
	{
		public Image Image;
		public Color NormalColor;
		public Color ActiveColor;
		public ButtonControlMode1()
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
