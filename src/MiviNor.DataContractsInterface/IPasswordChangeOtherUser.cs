/*
 * New password for the user named by email, with no current password field.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IPasswordChangeOtherUser
    {
        string UserEmail { get; }
        string NewPassword { get; }
    }
}
