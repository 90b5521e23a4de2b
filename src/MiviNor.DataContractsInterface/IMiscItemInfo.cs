/*
 * An item that is also a database object, adding a description.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IMiscItemInfo : IItemInfo, IDatabaseObject
    {
        string Description { get; }
    }
}
