/*
 * Empty interface that each ServiceClient interface here extends.
 */
namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IServiceClient
    {
    }
}
