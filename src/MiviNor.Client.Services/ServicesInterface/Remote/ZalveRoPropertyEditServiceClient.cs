/*
 * Declares ZalveRoPropertyEditServiceClient, a service client interface with no members beyond
 * IServiceClient.
 */
namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface ZalveRoPropertyEditServiceClient : IServiceClient
    {
    }
}
