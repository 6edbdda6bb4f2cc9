/*
 * Plain element of the map panel whose initialization only runs the base step and then marks it
 * ready.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectGame
{
    public class NamePriceLabel : BaseElement<PanelHangarSelectGame>
    {
        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);
            
            isInitialized = true;
        }
    }
}
