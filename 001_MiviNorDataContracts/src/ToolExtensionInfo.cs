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
        [DataMember]
        public decimal? ProjectionLengthDefault { get; set; }

        [DataMember]
        public decimal? ClampingLengthMax { get; set; }

        [DataMember]
        public decimal? ClampingLengthMin { get; set; }

        [DataMember]
        public decimal? Oal { get; set; }

        [DataMember]
        public bool IsToolExtensionSupported { get; set; }
    }
}
