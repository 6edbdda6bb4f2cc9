/*
 * Button that unblocks itself during initialization; the map panel subscribes it to spend silver
 * and unlock the current map.
 */
using PririLix.BaseClasses;

#pragma warning disable 649

namespace PririLix.UI.Panels.HangarSelectGame
{
    public class ButtonAcceptBuyMap : BaseNavigateButton<PanelHangarSelectGame>
    {
        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);

            SetUnblock(true);

            isInitialized = true;
        }
    }
}
