namespace PririLix.UI.Panels.HangarSelectGame
{
    /// <summary>
    /// Marker element for the card header; it has no logic of its own.
    /// </summary>
    public class HeaderLabel : PririLix.BaseClasses.BaseElement<PririLix.UI.Panels.HangarSelectGame.PanelHangarSelectGame>
    {
        protected override void Initialize(PririLix.BaseClasses.BasePanel panel)
        {
            base.Initialize(panel);
            
            isInitialized = true;
        }
    }
}
