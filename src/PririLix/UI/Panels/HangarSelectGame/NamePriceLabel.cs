namespace PririLix.UI.Panels.HangarSelectGame
{
    /// <summary>
    /// Marker element for the map name or price label; it has no logic here.
    /// </summary>
    public class NamePriceLabel : PririLix.BaseClasses.BaseElement<PririLix.UI.Panels.HangarSelectGame.PanelHangarSelectGame>
    {
        protected override void Initialize(PririLix.BaseClasses.BasePanel panel)
        {
            base.Initialize(panel);
            
            isInitialized = true;
        }
    }
}
