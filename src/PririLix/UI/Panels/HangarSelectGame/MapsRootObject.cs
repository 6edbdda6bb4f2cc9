/*
 * Element whose children the map panel searches for ButtonGameMap cards; its initialization only
 * marks it ready.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectGame
{
    public class MapsRootObject : BaseElement<PanelHangarSelectGame>
    {
        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);
            
            isInitialized = true;
        }
    }
}
