/*
 * Button whose initialization only marks it ready; the map panel subscribes to it to step back to
 * the previous map.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectGame
{
    public class ButtonSelectMapLeftArrow : BaseNavigateButton<PanelHangarSelectGame>
    {
        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);
            
            isInitialized = true;
        }
    }
}
