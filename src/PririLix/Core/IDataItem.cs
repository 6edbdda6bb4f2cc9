namespace PririLix.Core
{
    /// <summary>
    /// A value whose inner changes Data&lt;T&gt; listens to through Update.
    /// </summary>
    public interface IDataItem<T>
    {
        Message Update { get; }
    }
}
