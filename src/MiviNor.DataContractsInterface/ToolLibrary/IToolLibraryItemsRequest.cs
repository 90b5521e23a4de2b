/*
 * Request interface without members; implementing it needs nothing extra.
 */
namespace MiviNor.DataContractsInterface.ToolLibrary
{
    public interface IToolLibraryItemsRequest
    {
    }
}
