/*
 * Declares an enum with no named members; its default value, zero, has no name.
 */
namespace MiviNor.Enumerations.Crm
{
    public enum FailureReason
    {
    }
}
