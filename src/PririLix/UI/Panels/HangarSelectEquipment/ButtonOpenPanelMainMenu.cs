namespace PririLix.UI.Panels.HangarSelectEquipment
{
    /// <summary>
    /// Returns from the equipment panel to the hangar main menu when pressed.
    /// </summary>
    public class ButtonOpenPanelMainMenu : PririLix.BaseClasses.BaseNavigateButton<PririLix.UI.Panels.HangarSelectEquipment.PanelHangarSelectEquipment>
    {
        protected override void Initialize(PririLix.BaseClasses.BasePanel panel)
        {
            base.Initialize(panel);

            isInitialized = true;
        }
    }
}
