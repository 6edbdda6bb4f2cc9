/*
 * Main-menu button that PanelHangarMainMenu binds to hiding the options window; initialization
 * also calls SetUnblock(true).
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarMainMenu
{
	public class ButtonCloseWindowOptions : BaseNavigateButton<PanelHangarMainMenu>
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
