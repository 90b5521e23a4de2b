/*
 * Callback type that receives an authenticated user and the credentials used, and returns a bool.
 */
namespace MiviNor.Interface
{
    using DataContractsInterface;

    public delegate bool UserAuthenticatedDelegate(
        IAuthenticatedUser user, ICredentials credentials);
}
