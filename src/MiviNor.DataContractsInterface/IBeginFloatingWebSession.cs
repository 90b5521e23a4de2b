/*
 * Pairs a begin-web-session response with the authenticated user for that session; both are
 * settable.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IBeginFloatingWebSession
    {
        IBeginWebSessionResponse BeginWebSessionResponse { get; set; }
        IAuthenticatedUser AuthenticatedUser { get; set; }
    }
}
