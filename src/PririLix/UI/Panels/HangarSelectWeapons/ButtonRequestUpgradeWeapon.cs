/*
 * Navigate button of the weapon-selection panel whose initialization runs the base step and then
 * only sets the initialized flag.
 */
using PririLix.Core.Modules;
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectWeapons
{
	public class ButtonRequestUpgradeWeapon : BaseNavigateButton<PanelHangarSelectWeapons>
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
