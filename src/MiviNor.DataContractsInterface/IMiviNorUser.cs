/*
 * Settable basic identity: anonymous flag, user id, logon and display names.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IMiviNorUser
    {
        bool IsAnonymous { get; set; }
        long UserId { get; set; }
        string LogonName { get; set; }
        string DisplayName { get; set; }
    }
}
