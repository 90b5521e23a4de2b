/*
 * Declares an enum with no named members; ToString() on any value gives its number.
 */
namespace MiviNor.Enumerations.Crm
{
    public enum ToolErrorResult
    {
    }
}
