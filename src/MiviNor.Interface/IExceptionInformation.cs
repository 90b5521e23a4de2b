
/*
 * Mutable strings that describe an error: a message for end users, the argument name, the
 * exception type, message and stack trace, and the reason with its details.
 */
namespace MiviNor.Interface
{
    public interface IExceptionInformation
    {
        string EndUserMessage { get; set; }
        string ArgumentName { get; set; }
        string ExceptionType { get; set; }
        string ExceptionMessage { get; set; }
        string ExceptionStackTrace { get; set; }
        string Reason { get; set; }
        string ReasonDetails { get; set; }
    }
}
