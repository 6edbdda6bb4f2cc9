namespace PririLix.UI.Panels.HangarSelectBody
{
    /// <summary>
    /// Returns from body selection to the equipment panel, the same as Escape.
    /// </summary>
    public class ButtonOpenPanelSelectEquipment : PririLix.BaseClasses.BaseNavigateButton<PririLix.UI.Panels.HangarSelectBody.PanelHangarSelectBody>
    {
        protected override void Initialize(PririLix.BaseClasses.BasePanel panel)
        {
            base.Initialize(panel);
            
            isInitialized = true;
        }
    }
}
