/*
 * Request envelope for a feed-and-speed call that carries the combined calculation object in
 * concrete form, plus query context, NC machine parameters and a flag to save the input.
 */
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
    public class CombinedFeedAndSpeedDataInput
    {
        /// <summary>
        /// Typed as the concrete combined class, so, unlike FeedAndSpeedDataInput, no known-type
        /// list is needed to serialize it.
        /// </summary>
        [DataMember]
        public CombinedFeedAndSpeedCalculationInfo FeedAndSpeedCalculationInput { get; set; }

        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        [DataMember]
        public string NcMachParmNamesCsv { get; set; }

        /// <summary>
        /// Paired with NcMachParmNamesCsv as parallel comma-separated lists of names and values.
        /// </summary>
        [DataMember]
        public string NcMachParmValuesCsv { get; set; }

        [DataMember]
        public bool SaveInfo { get; set; }
    }
}
