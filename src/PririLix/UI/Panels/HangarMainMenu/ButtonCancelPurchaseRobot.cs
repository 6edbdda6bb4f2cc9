/*
 * Main-menu button that PanelHangarMainMenu binds to cancelling a pending robot purchase;
 * initialization also calls SetUnblock(true).
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarMainMenu
{
	public class ButtonCancelPurchaseRobot : BaseNavigateButton<PanelHangarMainMenu>
	{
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
