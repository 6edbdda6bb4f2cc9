namespace PririLix.UI.Panels.HangarSelectGame
{
    /// <summary>
    /// Steps to the next map. The panel stops at the last one.
    /// </summary>
    public class ButtonSelectMapRightArrow : PririLix.BaseClasses.BaseNavigateButton<PririLix.UI.Panels.HangarSelectGame.PanelHangarSelectGame>
    {
        protected override void Initialize(PririLix.BaseClasses.BasePanel panel)
        {
            base.Initialize(panel);
            
            isInitialized = true;
        }
    }
}
