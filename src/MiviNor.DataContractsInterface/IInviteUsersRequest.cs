/*
 * Member-less interface; it only lets types be grouped by type.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IInviteUsersRequest
    {
    }
}
