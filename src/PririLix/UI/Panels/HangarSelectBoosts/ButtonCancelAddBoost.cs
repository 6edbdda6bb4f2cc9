/*
 * Navigate button of the boost-selection panel that, after base initialization, unblocks itself
 * and then marks itself initialized.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectBoosts
{
	public class ButtonCancelAddBoost : BaseNavigateButton<PanelHangarSelectBoosts>
	{	
		#region События родителя

		protected override void Initialize(BasePanel panel)
		{
			base.Initialize(panel);

			SetUnblock(true);

			this.isInitialized = true;
		}

		#endregion
	}
}
