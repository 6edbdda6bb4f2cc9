namespace PririLix.Core.Modules
{
    /// <summary>
    /// Where DataModule keeps its data.
    /// </summary>
    public enum DataModuleModes
    {
        PlayerPrefs,
        File,
        Network
    }
}
