/*
 * Button whose initialization only marks it ready; the body panel subscribes to it to switch the
 * game to equipment selection.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectBody
{
    public class ButtonOpenPanelSelectEquipment : BaseNavigateButton<PanelHangarSelectBody>
    {
        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);
            
            isInitialized = true;
        }
    }
}
