/*
 * Read-only pairing of a tool's object id and order number with a part number, its brand and a
 * ToolBoss flag.
 */
using MiviNor.Enumerations;

namespace MiviNor.Interface
{
    public interface ICustomerPartNumberInfo
    {
        long ObjectId { get; }
        string OrderNumber { get; }
        string PartNumber { get; }
        bool IsToolBossPartNumber { get; }
        Enumerations.Enum.Brand Brand { get; }
    }
}
