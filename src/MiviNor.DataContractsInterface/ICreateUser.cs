/*
 * Request to create a user: the user's info and password, plus a settable query context.
 */
using MiviNor.DataContractsInterface.User;

namespace MiviNor.DataContractsInterface
{
    public interface ICreateUser
    {
        IUserInfo UserInformation { get; }
        string UserPassword { get; }
        IQueryContextFields QueryContext { get; set; }
    }
}
