/*
 * Button whose initialization only marks it ready; the map panel subscribes to it to step on to
 * the next map.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectGame
{
    public class ButtonSelectMapRightArrow : BaseNavigateButton<PanelHangarSelectGame>
    {
        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);
            
            isInitialized = true;
        }
    }
}
