/*
 * Button whose initialization only marks it ready; the equipment panel subscribes to it to return
 * to the hangar main menu.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectEquipment
{
    public class ButtonOpenPanelMainMenu : BaseNavigateButton<PanelHangarSelectEquipment>
    {
        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);

            isInitialized = true;
        }
    }
}
