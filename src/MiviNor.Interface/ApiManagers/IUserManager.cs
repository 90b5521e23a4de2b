/*
 * Exposes a single operation that sends a user invite request.
 */
namespace MiviNor.Interface.ApiManagers
{
    public interface IUserManager
    {
        void SendUserInvite(IInviteUserRequest request);
    }
}
