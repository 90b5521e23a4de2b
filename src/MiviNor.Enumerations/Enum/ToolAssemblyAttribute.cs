/*
 * An enum with no members; every value, including default, has no name.
 */
namespace MiviNor.Enumerations.Enum
{
    public enum ToolAssemblyAttribute
    {
    }
}
