namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IBaseServiceNoSessionClient : IServiceClient
    {
    }
}
