namespace PririLix.UI.Panels.HangarSelectGame
{
    /// <summary>
    /// Back button of the map panel; it returns to the hangar main menu.
    /// </summary>
    public class ButtonOpenPanelMainMenu : PririLix.BaseClasses.BaseNavigateButton<PririLix.UI.Panels.HangarSelectGame.PanelHangarSelectGame>
    {
        protected override void Initialize(PririLix.BaseClasses.BasePanel panel)
        {
            base.Initialize(panel);

            isInitialized = true;
        }
    }
}
