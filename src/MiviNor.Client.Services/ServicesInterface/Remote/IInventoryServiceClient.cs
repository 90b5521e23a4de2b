/*
 * One call returns a Stream for an item import template.
 */
namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IInventoryServiceClient : IServiceClient
    {
        System.IO.Stream GenerateImportItemsTemplate(OnResult<System.IO.Stream> onResult = null);
    }
}
