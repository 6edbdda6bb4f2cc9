/*
 * Navigation button of the map-selection panel; initialization only runs the base setup and marks
 * the button initialized.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectGame
{
	public class ButtonGoFight : BaseNavigateButton<PanelHangarSelectGame>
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
