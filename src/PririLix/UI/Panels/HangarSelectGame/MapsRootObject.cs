namespace PririLix.UI.Panels.HangarSelectGame
{
    /// <summary>
    /// Parent of the ButtonGameMap cards that the panel collects at start.
    /// </summary>
    public class MapsRootObject : PririLix.BaseClasses.BaseElement<PririLix.UI.Panels.HangarSelectGame.PanelHangarSelectGame>
    {
        protected override void Initialize(PririLix.BaseClasses.BasePanel panel)
        {
            base.Initialize(panel);
            
            isInitialized = true;
        }
    }
}
