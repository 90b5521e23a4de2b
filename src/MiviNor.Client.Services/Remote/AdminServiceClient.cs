/*
 * Binds the ServiceClient base to the /Admin.svc endpoint and adds no operations.
 */
using MiviNor.Client.ServicesInterface.Remote;
namespace MiviNor.Client.Services.Remote
{
    public class AdminServiceClient : ServiceClient, IAdminServiceClient
    {
        public AdminServiceClient(IMiviNorClient miviNorClient) : base(miviNorClient, "/Admin.svc")
        {
        }
    }
}
