using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.ToolLibrary;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts.ToolLibrary
{
  [DataContract(Namespace = "MiviNor.DataContracts.ToolLibrary")]
  public class ToolLibraryItemsInfo : IToolLibraryItemsInfo
  {
    /// <summary>
    /// Each Brand enum key is serialized as its named value, so both sides need matching enum
    /// definitions.
    /// </summary>
    [DataMember]
    public Dictionary<Brand, List<long>> BrandToObjectIds { get; set; }
  }
}
