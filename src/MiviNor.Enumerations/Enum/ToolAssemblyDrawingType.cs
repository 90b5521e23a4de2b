/*
 * Declares an empty enum; values come only from casts or default, unnamed.
 */
namespace MiviNor.Enumerations.Enum
{
    public enum ToolAssemblyDrawingType
    {
    }
}
