namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IInventoryServiceClient : IServiceClient
    {
    }
}
