/*
 * Current and new password; IPasswordChangeOtherUser names a user by email instead.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IPasswordChange
    {
        string CurrentPassword { get; }
        string NewPassword { get; }
    }
}
