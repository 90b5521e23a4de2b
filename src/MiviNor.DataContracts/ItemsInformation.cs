/*
 * Result of an item query: the parent-child item list, the ids of best-fit objects, grouped filter
 * information and a default image name.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContracts.Filters;
    using MiviNor.DataContractsInterface;
    using MiviNor.DataContractsInterface.Filters;
    using MiviNor.Enumerations.Constants;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(ParentChildObject))]
    [KnownType(typeof(GroupedFiltersInformation))]
    public partial class ItemsInformation : IItemsInformation
    {
        #region IItemsInformation members

        /// <summary>
        /// The interface-typed members deserialize through the ParentChildObject and
        /// GroupedFiltersInformation known types.
        /// </summary>
        [DataMember]
        public List<IParentChildObject> Items { get; set; }

        [DataMember]
        public List<long> BestFitObjectIds { get; set; }

        [DataMember]
        public IGroupedFiltersInformation GroupedFiltersInformation { get; set; }

        [DataMember]
        public string DefaultImageName { get; set; }
        #endregion
    }
}
