/*
 * Bundles the user information to verify with a settable query context.
 */
using MiviNor.DataContractsInterface.User;

namespace MiviNor.DataContractsInterface
{
    public interface IVerifyUserInfo
    {
        IQueryContextFields QueryContext { get; set; }
        IUserInfo UserInformation { get; }
    }
}
