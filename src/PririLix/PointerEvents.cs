namespace PririLix
{
    /// <summary>
    /// Pointer event carried by Messages.UI.PointerEvent.
    /// </summary>
    public enum PointerEvents
    {
    }
}
