/*
 * Main-menu navigation button that only runs base initialization and marks itself initialized,
 * without calling SetUnblock.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarMainMenu
{
	public class ButtonOpenPanelDevelopSettings : BaseNavigateButton<PanelHangarMainMenu>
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
