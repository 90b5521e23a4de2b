/*
 * Declares the client contract for impersonating a user: it sends an ImpersonateUser contract and
 * returns ImpersonatedUser.
 */
using MiviNor.DataContracts;
using MiviNor.DataContracts.UserAdmin;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IUserAdminServiceClient : IServiceClient
    {
        ImpersonatedUser ImpersonateUser(ImpersonateUser impersonateUserContract, OnResult<ImpersonatedUser> cb = null);
    }
}
