namespace PririLix.Core.Modules.Settings
{
    /// <summary>
    /// Values of the user's quality setting, as stored in Settings.QualityLevel.
    /// </summary>
    public enum QualityLevel
    {
        Low = 0,
        Medium = 1,
        High = 2
    }
}
