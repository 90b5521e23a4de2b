/*
 * Read-only user name and password pair for credential types.
 */
namespace MiviNor.DataContractsInterface
{
    public interface ICredentialsBase
    {
        string UserName { get; }
        string Password { get; }
    }
}
