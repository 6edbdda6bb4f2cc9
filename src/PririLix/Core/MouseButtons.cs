namespace PririLix.Core
{
    /// <summary>
    /// Mouse button passed with a click on an object.
    /// </summary>
    public enum MouseButtons
    {
        LeftButton,
        RightButton,
        MiddleButton
    }
}
