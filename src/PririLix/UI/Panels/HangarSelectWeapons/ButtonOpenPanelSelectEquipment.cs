/*
 * A navigation button whose Up event the weapons panel uses to switch the game state to equipment
 * selection.
 */
using PririLix.BaseClasses;
using PririLix.Core.Modules;

namespace PririLix.UI.Panels.HangarSelectWeapons {
    public class ButtonOpenPanelSelectEquipment : BaseNavigateButton<PanelHangarSelectWeapons> {

        protected override void Initialize(BasePanel panel) {
            base.Initialize(panel);

            isInitialized = true;
        }
    }
}
