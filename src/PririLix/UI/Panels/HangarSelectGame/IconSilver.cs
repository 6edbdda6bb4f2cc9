namespace PririLix.UI.Panels.HangarSelectGame
{
    /// <summary>
    /// Marker element for the silver icon; it has no behaviour beyond initialization.
    /// </summary>
    public class IconSilver : PririLix.BaseClasses.BaseElement<PririLix.UI.Panels.HangarSelectGame.PanelHangarSelectGame>
    {
        protected override void Initialize(PririLix.BaseClasses.BasePanel panel)
        {
            base.Initialize(panel);
            
            isInitialized = true;
        }
    }
}
