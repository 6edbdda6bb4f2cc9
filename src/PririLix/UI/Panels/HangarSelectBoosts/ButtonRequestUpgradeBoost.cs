/*
 * Navigation button on the boost selection panel that runs base initialization and marks itself
 * initialized, without calling SetUnblock.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectBoosts
{

    public class ButtonRequestUpgradeBoost : BaseNavigateButton<PanelHangarSelectBoosts>
    {
        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);
            isInitialized = true;
        }
    }

}
