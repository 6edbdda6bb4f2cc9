namespace PririLix.Core
{
    /// <summary>
    /// Named channel of a message, the key of its per-channel callbacks.
    /// </summary>
    public enum Channel
    {
    }
}
