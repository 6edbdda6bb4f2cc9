namespace PririLix.UI.Panels.HangarSelectGame
{
    /// <summary>
    /// Steps to the previous map. The panel stops at the first one.
    /// </summary>
    public class ButtonSelectMapLeftArrow : PririLix.BaseClasses.BaseNavigateButton<PririLix.UI.Panels.HangarSelectGame.PanelHangarSelectGame>
    {
        protected override void Initialize(PririLix.BaseClasses.BasePanel panel)
        {
            base.Initialize(panel);
            
            isInitialized = true;
        }
    }
}
