/*
 * Exposes a reason as two strings, an enum type and value.
 */
namespace MiviNor.Common.Exceptions
{
    public interface IServerExceptionReason
    {
        string GetReasonEnumType();
        string GetReasonValue();
    }
}
