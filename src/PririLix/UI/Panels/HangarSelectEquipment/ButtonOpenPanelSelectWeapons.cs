/*
 * Button whose initialization only marks it ready; the equipment panel subscribes to it to open
 * weapon selection.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectEquipment
{
    public class ButtonOpenPanelSelectWeapons : BaseNavigateButton<PanelHangarSelectEquipment>
    {
        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);

            isInitialized = true;
        }
    }
}
