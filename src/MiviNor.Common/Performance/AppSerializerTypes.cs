namespace MiviNor.Common.Performance
{
    /// <summary>
    /// Types of places that we have serializers.
    /// </summary>
    public enum AppSerializerTypes
    {
        /// <summary>
        /// All is 0, the default value.
        /// </summary>
        All = 0,
        Performance = 1,
        Navigation = 2,
        View = 3,
        Other = 4
    }
}
