/*
 * Main-menu button that PanelHangarMainMenu binds to requesting the HangarSelectMap state; it only
 * runs base initialization.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarMainMenu
{
    public class ButtonOpenPanelSelectGame : BaseNavigateButton<PanelHangarMainMenu>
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
