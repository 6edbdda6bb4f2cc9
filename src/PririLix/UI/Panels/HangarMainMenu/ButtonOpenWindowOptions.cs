/*
 * Main-menu button that PanelHangarMainMenu binds to showing the options window; it only runs base
 * initialization.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarMainMenu
{
	public class ButtonOpenWindowOptions : BaseNavigateButton<PanelHangarMainMenu>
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
