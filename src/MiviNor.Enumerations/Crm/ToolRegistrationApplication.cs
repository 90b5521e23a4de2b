/*
 * Declares an enum with no named members; Enum.GetValues returns an empty array for it.
 */
namespace MiviNor.Enumerations.Crm
{
    public enum ToolRegistrationApplication
    {
    }
}
