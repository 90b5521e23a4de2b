using System;
#pragma warning disable SA1623
namespace MiviNor.Enumerations.Constants
{
    /// <summary>
    /// Each option is its own bit so several combine, such as Brand|Language = 20.
    /// </summary>
    [Flags]
    public enum DatabaseStatusOption
    {
        Undefined = 0,
        /// <summary>
        /// Bit value 1 is unused; the first option starts at 2.
        /// </summary>
        Publisher = 2,
        Brand = 4,
        StagingArea = 8,
        Language = 16,
        Units = 32,
        DatabaseName = 64,
        DatabaseNameExcludingIncrementalSuffix = 128,
        DatabaseVersion = 256,
        FeatureTree = 512,
        RebuildUtc = 1024,
    }
}
#pragma warning restore SA1623
