/*
 * Declares a memberless enum; Enum.IsDefined returns false for every value.
 */
namespace MiviNor.Enumerations.Enum
{
    public enum ToolImageType
    {
    }
}
