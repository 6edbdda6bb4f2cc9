/*
 * Navigate button of the boost-selection panel whose initialization runs the base step and sets
 * the initialized flag, without unblocking.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectBoosts
{
	public class ButtonOpenSelectEquipment : BaseNavigateButton<PanelHangarSelectBoosts>
	{	
		#region События родителя

		protected override void Initialize(BasePanel panel)
		{
			base.Initialize(panel);

			this.isInitialized = true;
		}

		#endregion
	}
}
