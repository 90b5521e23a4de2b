/*
 * Carries a tool's extension settings as a plain data contract for DataContractSerializer, with
 * public setters and no logic. Lengths, depths and angles are nullable decimals, links to other
 * tool items are nullable long ids, and three flags are plain bools; every property is a
 * serialized member.
 */
#region

using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

#endregion

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Extension lengths are nullable decimals, so a missing value stays distinct from zero.
    /// </summary>
    [DataContract( Namespace = Ns.MiviNorDataContracts)]
    public class ToolExtensionInfo : IToolExtensionInfo
    {
        /// <summary>
        /// Defaults, minima and maxima are separate members and no setter compares them, so keeping
        /// a value inside its range is left to whoever fills the object.
        /// </summary>
        [DataMember]
        public decimal? ProjectionLengthDefault { get; set; }

        [DataMember]
        public decimal? ClampingLengthMax { get; set; }

        [DataMember]
        public decimal? ClampingLengthMin { get; set; }

        [DataMember]
        public decimal? Oal { get; set; }

        /// <summary>
        /// A bool cannot be null, so false here also covers a value that was never set.
        /// </summary>
        [DataMember]
        public bool IsToolExtensionSupported { get; set; }
        /// <summary>
        /// Value and Default members are stored independently; setting one leaves the other
        /// unchanged.
        /// </summary>
        [DataMember] public decimal? ProjectionLengthValue { get; set; }
        [DataMember] public bool IsManualMode { get; set; }
        [DataMember] public decimal? ClampingLengthDefault { get; set; }
        [DataMember] public decimal? PL { get; set; }
        [DataMember] public decimal? PcsToMcs { get; set; }
        [DataMember] public decimal? FullGripClampingLength { get; set; }
        [DataMember] public int? CaseNumber { get; set; }
        /// <summary>
        /// Links to other tool items are nullable longs, so null leaves a link unset rather than
        /// pointing at id 0.
        /// </summary>
        [DataMember] public long? RelatedAdpativeToolItemId { get; set; }
        [DataMember] public long? RelatedBodyToolItemId { get; set; }
        [DataMember] public decimal? ProjectionLengthMin { get; set; }
        [DataMember] public decimal? ProjectionLengthMax { get; set; }
        [DataMember] public decimal? HoleDepthMin { get; set; }
        [DataMember] public decimal? HoleDepthMax { get; set; }
        [DataMember] public decimal? HoleDepthDefault { get; set; }
        [DataMember] public long? PrimaryEditingToolItemId { get; set; }
        [DataMember] public decimal? ClampingLengthValue { get; set; }
        [DataMember] public decimal? DRL_OAL { get; set; }
        [DataMember] public decimal? DRL_POINT_L { get; set; }
        [DataMember] public decimal? INS_DRL_POINT_L { get; set; }
        [DataMember] public decimal? INS_DRL_OAL { get; set; }
        [DataMember] public decimal? MCSDefault { get; set; }
        [DataMember] public bool IsAdjustableCartridge { get; set; }
        [DataMember] public decimal? INS_DRL_CUT_DIA { get; set; }
        [DataMember] public decimal? INS_DRL_POINT_INCL_ANGLE { get; set; }
    }
}
