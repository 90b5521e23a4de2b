/*
 * Declares an enum with no named members, so default(ToolInfoResult) is an unnamed zero.
 */
namespace MiviNor.Enumerations.Crm
{
    public enum ToolInfoResult
    {
    }
}
