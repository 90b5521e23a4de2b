/*
 * Describes one machining feature on top of DatabaseObject: super class, class and English class
 * names, description, image and rule ids, feature type and active flag. It serves as a node's
 * FeatureInformation and as the base of MachiningFeatureDetail.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;


namespace MiviNor.DataContracts.MachiningFeature
{
    [DataContract(Namespace="MiviNor.DataContracts.MachiningFeature")]  
    public class MachiningFeature : DatabaseObject, IMachiningFeature
    {
        [DataMember]
        public string FeatureSuperClass { get; set; }
        
        [DataMember]
        public string FeatureClass { get; set; }
        
        [DataMember]
        public string FeatureClassEnglish { get; set; }
        
        [DataMember]
        public string FeatureDescription { get; set; }
        
        [DataMember]
        public int FeatureImageId { get; set; }
        
        [DataMember]
        public int RuleId { get; set; }

        [DataMember]
        public FeatureType FeatureType { get; set; }
        
        [DataMember]
        public bool IsActive { get; set; }
    }
}
