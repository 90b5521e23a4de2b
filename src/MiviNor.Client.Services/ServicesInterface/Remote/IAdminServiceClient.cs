/*
 * Extends IServiceClient and adds no members of its own.
 */
namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IAdminServiceClient : IServiceClient
    {
    }
}
