/*
 * Request context for fetching calculation info and defaults for a tool assembly. It carries the
 * query context, the material group, unit handling and a brand override.
 */
using System.Runtime.Serialization;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
    public  class GetFeedAndSpeedCalculationInfoAndDefaultContext
    {
        [DataMember]
        public long ToolAssemblyId { get; set; }

        /// <summary>
        /// When true, the returned values are to be expressed in the units of QueryContextFields.
        /// </summary>
        [DataMember]
        public bool ConvertToQueryContextUnits { get; set; }

        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        [DataMember]
        public string MaterialGroup { get; set; }

        /// <summary>
        /// A Brand value that is to be used in place of the assembly's own feed-speed brand.
        /// </summary>
        [DataMember]
        public Brand OverrideFeedSpeedBrand { get; set; }

    }

}
