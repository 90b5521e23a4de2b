/*
 * Declares an enum with no members, so its default value prints as "0".
 */
namespace MiviNor.Enumerations.Enum
{
    public enum ItemClassification
    {
    }
}
