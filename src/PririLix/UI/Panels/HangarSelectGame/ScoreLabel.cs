/*
 * Plain element of the map panel; its initialization only runs the base step and marks it ready.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectGame
{
    public class ScoreLabel : BaseElement<PanelHangarSelectGame>
    {
        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);
            
            isInitialized = true;
        }
    }
}
