using System;

namespace MiviNor.DataContractsInterface
{
    /// <summary>
    /// Files serialized before this instant use the older format and have to be rebuilt.
    /// </summary>
    public class IFeatureTreeAttributes
    {
        /// <summary>
        /// Move this forward whenever the feature tree file format changes.
        /// </summary>
        public static readonly DateTime LastFileSerializationFormatChangeUtc = new DateTime(2018, 6, 21, 0, 0, 0, DateTimeKind.Utc);
    }
}
