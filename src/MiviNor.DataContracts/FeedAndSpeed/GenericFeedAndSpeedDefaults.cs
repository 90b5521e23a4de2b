/*
 * Default option lists and labels for a generic feed-speed form. Each selectable category is an
 * id-to-text dictionary with an optional default id, and each input has a header string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FeedAndSpeed;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
    public class GenericFeedAndSpeedDefaults: FeedAndSpeedDefaults, IGenericFeedAndSpeedDefaults
    {
        /// <summary>
        /// Keys are the short ids that GenericFeedAndSpeedCalculationInput sends back as
        /// MaterialSubGroupId; values are display text.
        /// </summary>
        [DataMember]
        public Dictionary<short, string> MaterialSubGroups { get; set; }

        /// <summary>
        /// Nullable so that no default can be expressed. When set, it is expected to be one of the
        /// MaterialSubGroups keys.
        /// </summary>
        [DataMember]
        public short? DefaultMaterialSubGroupId { get; set; }

        /// <summary>
        /// Same pairing as material subgroups: dictionary keys match CutTypeId, and
        /// DefaultCutTypeId picks one of them.
        /// </summary>
        [DataMember]
        public Dictionary<short, string> CutTypes { get; set; }

        [DataMember]
        public short? DefaultCutTypeId { get; set; }

        [DataMember]
        public Dictionary<short, string> Hardnesses { get; set; }

        [DataMember]
        public short? DefaultHardnessId { get; set; }

        /// <summary>
        /// The header strings label inputs and carry no values.
        /// </summary>
        [DataMember]
        public string CutTypeHeader { get; set; }

        [DataMember]
        public string MaterialSubGroupHeader { get; set; }

        [DataMember]
        public string HardnessHeader { get; set; }
        
        /// <summary>
        /// Keys correspond to ApplicationId on the generic input.
        /// </summary>
        [DataMember]
        public Dictionary<short, string> Applications { get; set; }

        [DataMember]
        public short? DefaultApplicationId { get; set; }

        [DataMember]
        public string ApplicationHeader { get; set; }

        [DataMember]
        public string WorkpieceDiameterHeader { get; set; }

        [DataMember]
        public string ThreadTypeHeader { get; set; }

        [DataMember]
        public string ThreadPitchHeader { get; set; }

        [DataMember]
        public string ThreadDiaHeader { get; set; }

        [DataMember]
        public string CuttingDiameterHeader { get; set; }

        [DataMember]
        public string NofHeader { get; set; }

        /// <summary>
        /// Keys correspond to ThreadTypeId on the generic input; DefaultThreadTypeId, when present,
        /// names the preselected one.
        /// </summary>
        [DataMember]
        public Dictionary<short, string> ThreadTypes { get; set; }

        [DataMember]
        public short? DefaultThreadTypeId { get; set; }
    }
}
