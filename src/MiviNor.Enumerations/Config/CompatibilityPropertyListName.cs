/*
 * Enum with no named members; values come only from casts or default.
 */
namespace MiviNor.Enumerations.Config
{
    public enum CompatibilityPropertyListName
    {
    }
}
