namespace PririLix.Core.Modules.Resources
{
    /// <summary>
    /// Kind of UI element prefab, as tagged by IdentifierUIElement.
    /// </summary>
    public enum UIElementTypes
    {
    }
}
