/*
 * Cancel button of the boost-slot purchase window. Setup unblocks it so it takes input, and
 * PanelHangarSelectBoosts subscribes its Up event.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectBoosts
{
    public class ButtonCancelPurchaseBoostSlot : BaseNavigateButton<PanelHangarSelectBoosts>
    {
        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);
            SetUnblock(true);
            isInitialized = true;
        }
    }
}
