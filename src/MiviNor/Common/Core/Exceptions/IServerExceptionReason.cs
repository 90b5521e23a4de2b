namespace MiviNor.Common.Core.Exceptions
{
    /// <summary>
    /// Lets a server exception report its reason as an enum type name and value pair,
    /// with optional details.
    /// </summary>
    public interface IServerExceptionReason
    {
        string GetReasonEnumType();
        string GetReasonValue();
        string GetReasonDetails();
    }
}
