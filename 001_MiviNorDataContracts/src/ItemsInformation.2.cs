using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.Filters;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// A set of parent/child items with best-fit ids and grouped filter data.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    [KnownType(typeof(ParentChildObject))]
    [KnownType(typeof(MiviNor.DataContracts.Filters.GroupedFiltersInformation))]
    public class ItemsInformation : IItemsInformation
    {
        [DataMember]
        public List<IParentChildObject> Items { get; set; }
        /// <summary>
        /// Holds ids only; each read of the related object must be matched against Items.
        /// </summary>
        [DataMember]
        public List<long> BestFitObjectIds { get; set; }
        /// <summary>
        /// Interface-typed, so deserialization relies on the GroupedFiltersInformation KnownType.
        /// </summary>
        [DataMember]
        public IGroupedFiltersInformation GroupedFiltersInformation { get; set; }
    }
}
