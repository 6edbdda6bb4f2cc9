/*
 * Button whose initialization only marks it ready; the map panel subscribes to it to return to the
 * hangar main menu.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectGame
{
    public class ButtonOpenPanelMainMenu : BaseNavigateButton<PanelHangarSelectGame>
    {
        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);

            isInitialized = true;
        }
    }
}
