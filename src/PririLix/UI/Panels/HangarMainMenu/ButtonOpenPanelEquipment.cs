/*
 * Main-menu button that PanelHangarMainMenu binds to requesting the HangarSelectEquipment state;
 * it only runs base initialization.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarMainMenu
{
	public class ButtonOpenPanelEquipment : BaseNavigateButton<PanelHangarMainMenu>
	{
		#region Initialize

		protected override void Initialize(BasePanel panel)
		{
			base.Initialize(panel);

			isInitialized = true;
		}

		#endregion
	}
}
