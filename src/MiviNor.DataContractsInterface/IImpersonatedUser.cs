/*
 * New session response and authenticated user for an impersonated user.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IImpersonatedUser
    {
        IBeginWebSessionResponse NewSession { get; set; }
        IAuthenticatedUser AuthenticatedUser { get; }
    }
}
