/*
 * Describes a material grade by name, description and catalog name, with separate primary and
 * alternative lists of material group information.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContractsInterface;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The KnownType entries let the interface-typed lists hold MaterialBasicInformation or its
    /// subclass MaterialDescription and still deserialize to the concrete type.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(MaterialBasicInformation))]
    [KnownType(typeof(MaterialDescription))]
    public class GradeMaterialGroupInfo : IGradeMaterialGroupInfo
    {
        #region IGradeMaterialGroupInfo members

        [DataMember]
        public string GradeName { get; set; }

        [DataMember]
        public string GradeDescription { get; set; }

        [DataMember]
        public List<IMaterialBasicInformation> PrimaryMaterialGroupInfos { get; set; }

        [DataMember]
        public List<IMaterialBasicInformation> AltMaterialGroupInfos { get; set; }

        [DataMember]
        public string CatalogName { get; set; }
        #endregion
    }
}
