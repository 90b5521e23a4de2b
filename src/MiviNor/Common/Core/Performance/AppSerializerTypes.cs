namespace MiviNor.Common.Core.Performance
{
    /// <summary>
    /// Which parts AppSerializerCounter.AppSerializer asks the application dump to write.
    /// </summary>
    public enum AppSerializerTypes
    {
        All = 0,
        None,
        CurrentView,
        Counts
    }
}
