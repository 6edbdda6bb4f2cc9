/*
 * Navigation button on the skin selection panel; after base initialization it calls
 * SetUnblock(true) and marks itself initialized.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectSkin
{

    public class ButtonAcceptPurchaseSkin : BaseNavigateButton<PanelHangarSelectSkin>
    {
        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);
            SetUnblock(true);
            isInitialized = true;
        }
    }

}
