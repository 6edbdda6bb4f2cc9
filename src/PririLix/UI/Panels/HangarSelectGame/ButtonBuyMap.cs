/*
 * Button whose initialization only marks it ready; the map panel subscribes it to open the buy-map
 * confirmation window.
 */
using PririLix.BaseClasses;

#pragma warning disable 649

namespace PririLix.UI.Panels.HangarSelectGame
{
    public class ButtonBuyMap : BaseNavigateButton<PanelHangarSelectGame>
    {        
          protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);

            isInitialized = true;
        }
    }
}
