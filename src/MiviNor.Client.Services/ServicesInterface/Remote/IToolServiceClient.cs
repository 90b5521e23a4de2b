/*
 * Declares IToolServiceClient, which adds no members to IServiceClient.
 */
namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IToolServiceClient : IServiceClient
    {
    }
}
