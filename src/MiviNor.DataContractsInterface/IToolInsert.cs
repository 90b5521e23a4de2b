using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    /// <summary>
    /// The use of this class is mostly informational on the server to augment
    /// existing spare part information with a specific relationship to the 
    /// tool product.  This class is not used anywhere in our code base
    /// </summary>
    public interface IToolInsert : IRelatedToolProduct, IDatabaseObject
    {
        /// <summary>
        /// Product node ids that link this insert to the tool product.
        /// </summary>
        IEnumerable<long> InsertProductNode { get; set; }
    }
}
