namespace PririLix.UI.Panels.HangarSelectEquipment
{
    /// <summary>
    /// Opens the skin selection section by sending a game state.
    /// </summary>
    public class ButtonOpenPanelSelectSkin : PririLix.BaseClasses.BaseNavigateButton<PririLix.UI.Panels.HangarSelectEquipment.PanelHangarSelectEquipment>
    {
        protected override void Initialize(PririLix.BaseClasses.BasePanel panel)
        {
            base.Initialize(panel);

            isInitialized = true;
        }
    }
}
