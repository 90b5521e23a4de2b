/*
 * Request data contract: a query context, object ids grouped by brand, an owner-only flag and an
 * optional time of the last full fetch.
 */
namespace MiviNor.DataContracts.ToolLibrary
{
    using MiviNor.Enumerations.Enum;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts.ToolLibrary")]
    public partial class ToolLibraryItemsRequest
    {
        [DataMember]
        public QueryContextFields QueryContext { get; set; }

        /// <summary>
        /// Brand keys are stored as Int16 in this private field, and the public property converts
        /// them to and from Brand.
        /// </summary>
        [DataMember]
        private Dictionary<Int16, List<long>> _objectIdsPerBrand;
        public Dictionary<Brand, List<long>> ObjectIdsPerBrand
        {
            // Each read builds a new dictionary, so adding keys to the result leaves the request
            // unchanged, but the id lists inside are shared. Null maps to null in both directions.
            get
            {
                if (_objectIdsPerBrand != null)
                    return _objectIdsPerBrand.ToDictionary(kv => (Brand)kv.Key, kv => kv.Value);
                else
                    return null;
            }
            set
            {
                _objectIdsPerBrand = (value == null ? null : value.ToDictionary(kv => (Int16)kv.Key, kv => kv.Value));
            }
        }

        [DataMember]
        public bool OwnedByCurrentUserOnly { get; set; }

        [DataMember]
        public DateTime? LastFetchAllUtc { get; set; }
    }
}
