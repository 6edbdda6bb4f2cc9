/*
 * Button on the body-select panel that unblocks itself during initialization; the panel subscribes
 * its Up event to cancel a body purchase.
 */
using PririLix.BaseClasses;

#pragma warning disable 649

namespace PririLix.UI.Panels.HangarSelectBody
{
    public class ButtonCancelPurchaseBody : BaseNavigateButton<PanelHangarSelectBody>
    {        
          protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);

            SetUnblock(true);

            isInitialized = true;
        }
    }
}
