/*
 * An enum without members, so ToString() gives digits such as "0".
 */
namespace MiviNor.Enumerations.Enum
{
    public enum ToolImageCategory
    {
    }
}
