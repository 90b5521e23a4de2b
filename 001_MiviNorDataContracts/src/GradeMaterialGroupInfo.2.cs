using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Material groups for one grade, split into primary and alternative lists.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    [KnownType(typeof(MaterialBasicInformation))]
    public class GradeMaterialGroupInfo : IGradeMaterialGroupInfo
    {
        [DataMember]
        public string GradeName { get; set; }
        /// <summary>
        /// The KnownType entry lets these interface items be deserialized as
        /// MaterialBasicInformation.
        /// </summary>
        [DataMember]
        public List<IMaterialBasicInformation> PrimaryMaterialGroupInfos { get; set; }
        [DataMember]
        public List<IMaterialBasicInformation> AltMaterialGroupInfos { get; set; }
        [DataMember]
        public string CatalogName { get; set; }
    }
}
