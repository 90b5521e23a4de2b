/*
 * An enum with no members; its default, zero, has no name.
 */
namespace MiviNor.Enumerations.Enum
{
    public enum ToolImageViewType
    {
    }
}
