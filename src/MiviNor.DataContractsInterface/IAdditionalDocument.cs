/*
 * An extra document tied to an object and brand id, with document and icon paths, a description
 * and a default-icon flag.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IAdditionalDocument
    {
        long ObjectId { get; set; }
        short BrandId { get; set; }
        string DocVirtualPathName { get; set; }
        string Description { get; set; }
        string IconVirtualPathName { get; set; }
        bool IsDefaultIcon { get; set; }
    }
}
