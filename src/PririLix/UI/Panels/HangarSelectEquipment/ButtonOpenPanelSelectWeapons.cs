namespace PririLix.UI.Panels.HangarSelectEquipment
{
    /// <summary>
    /// Opens the weapons selection section by sending a game state.
    /// </summary>
    public class ButtonOpenPanelSelectWeapons : PririLix.BaseClasses.BaseNavigateButton<PririLix.UI.Panels.HangarSelectEquipment.PanelHangarSelectEquipment>
    {
        protected override void Initialize(PririLix.BaseClasses.BasePanel panel)
        {
            base.Initialize(panel);

            isInitialized = true;
        }
    }
}
