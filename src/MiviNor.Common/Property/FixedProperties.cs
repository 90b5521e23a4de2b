namespace MiviNor.Common.Property
{
    /// <summary>
    /// Holds the properties the code names directly, as public static ObjectProperty fields that
    /// PropertyCache.RefreshAllFixedProperties binds by column name. No caller names one yet.
    /// </summary>
    public static class FixedProperties
    {
    }
}
