namespace PririLix.UI.Panels.HangarSelectGame
{
    /// <summary>
    /// Marker element for a score label; it has no logic of its own.
    /// </summary>
    public class ScoreLabel : PririLix.BaseClasses.BaseElement<PririLix.UI.Panels.HangarSelectGame.PanelHangarSelectGame>
    {
        protected override void Initialize(PririLix.BaseClasses.BasePanel panel)
        {
            base.Initialize(panel);
            
            isInitialized = true;
        }
    }
}
