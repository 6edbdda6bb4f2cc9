/*
 * Navigation button on the boost selection panel; after base initialization it calls
 * SetUnblock(true) and marks itself initialized.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectBoosts
{

    public class ButtonCancelPurchaseBoost : BaseNavigateButton<PanelHangarSelectBoosts>
    {
        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);
            SetUnblock(true);
            isInitialized = true;
        }
    }

}
