/*
 * Options window of the main menu that hides itself as soon as it is initialized, so it starts
 * closed.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarMainMenu
{
	public class WindowOptions : BaseWindow<PanelHangarMainMenu>
	{
		#region Initialize

		protected override void Initialize(BasePanel panel)
		{
			base.Initialize(panel);

			isInitialized = true;

            Off();
		}

		#endregion
	}
}
