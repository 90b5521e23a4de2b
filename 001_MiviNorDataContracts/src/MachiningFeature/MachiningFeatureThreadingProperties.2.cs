using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
  [DataContract(Namespace = "MiviNor.DataContracts.MachiningFeature")]
  public class MachiningFeatureThreadingProperties : IMachiningFeatureThreadingProperties
  {
    /// <summary>
    /// DataContractSerializer does not run constructors, so on deserialization the values come
    /// straight from the members and this constructor is bypassed.
    /// </summary>
    public MachiningFeatureThreadingProperties(string threadSizeValue, string threadSizeDesc, decimal nominalDiameter, decimal tpi, decimal threadPercentage)
    {
      ThreadSizeValue = threadSizeValue;
      ThreadSizeDesc = threadSizeDesc;
      NominalDiameter = nominalDiameter;
      Tpi = tpi;
      ThreadPercentage = threadPercentage;
    }

    [DataMember]
    public string ThreadSizeValue { get; private set; }

    [DataMember]
    public string ThreadSizeDesc { get; private set; }

    /// <summary>
    /// Major diameter.
    /// </summary>
    [DataMember]
    public decimal NominalDiameter { get; private set; }

    /// <summary>
    /// Threads per inch.
    /// </summary>
    [DataMember]
    public decimal Tpi { get; private set; }

    [DataMember]
    public decimal ThreadPercentage { get; private set; }

    public override string ToString()
    {
      // ThreadSizeValue and ThreadPercentage are left out of this text, so two instances that
      // differ only in those print the same.
      return $"'{ThreadSizeDesc}', Nd={NominalDiameter}, Tpi={Tpi}";
    }
  }
}
