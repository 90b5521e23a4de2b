using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;
using IDatabaseObject = MiviNor.DataContractsInterface.IDatabaseObject;

namespace MiviNor.DataContracts.MachiningFeature
{
  /// <summary>
  /// Only the members declared here are serialized by this contract, and DatabaseObject must carry
  /// its own contract for its fields to travel.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.MachiningFeature")]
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

    /// <summary>
    /// If a new enum value is sent to a peer that does not know it, deserialization fails on that
    /// peer.
    /// </summary>
    [DataMember]
    public Enumerations.Constants.FeatureType FeatureType { get; set; }

    [DataMember]
    public bool IsActive { get; set; }
  }
}
