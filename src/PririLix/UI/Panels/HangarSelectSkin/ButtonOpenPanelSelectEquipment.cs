/*
 * Navigation button on the skin selection panel; it runs base initialization and marks itself
 * initialized, nothing more.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectSkin
{

    public class ButtonOpenPanelSelectEquipment : BaseNavigateButton<PanelHangarSelectSkin>
    {
        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);
            isInitialized = true;
        }
    }

}
