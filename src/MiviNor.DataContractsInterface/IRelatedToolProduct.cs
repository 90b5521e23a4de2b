/*
 * Declares related tool products, identified by material and ANSI catalog numbers, and named
 * groups that hold lists of them.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    public interface IRelatedToolProduct : IDatabaseObject
    {
        string MaterialNumber { get; set; }
        string ANSICatalogNumber { get; set; }
    }

    /// <summary>
    /// A group key made of brand, group id, description and port number, which inherits
    /// SortOrderIndex from ISortOrder so that keys can be ordered.
    /// </summary>
    public interface IRelatedItemsGroupKey : ISortOrder
    {
        MiviNor.Enumerations.Enum.Brand Brand { get; }
        int GroupId { get; }
        string GroupDescription { get; }

        /// <summary>
        /// This is the ID for the Port group defined in CPM.
        /// </summary>
        short PortNumber { get; }
    }
    public interface IRelatedToolProductGroup : IDatabaseObject
    {
        string Name { get; set; }
        List<IRelatedToolProduct> RelatedToolProducts { get; set; }
    }
}
