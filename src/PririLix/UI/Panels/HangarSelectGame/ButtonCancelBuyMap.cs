/*
 * Button that unblocks itself during initialization; the map panel subscribes it to close the
 * buy-map confirmation window without buying.
 */
using PririLix.BaseClasses;

#pragma warning disable 649

namespace PririLix.UI.Panels.HangarSelectGame
{
    public class ButtonCancelBuyMap : BaseNavigateButton<PanelHangarSelectGame>
    {        
          protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);

            SetUnblock(true);

            isInitialized = true;
        }
    }
}
