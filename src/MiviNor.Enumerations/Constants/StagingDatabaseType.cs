/*
 * Names staging database types, with Undefined as value 0.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum StagingDatabaseType
    {
        Undefined      = 0,
        NonStaging = 1,
        Staging = 2,
        Rebuild = 3,
    }
}
