using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContracts.InventoryServices;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.DataContractsInterface.ToolLibrary;

namespace MiviNor.DataContracts.ToolLibrary
{
  /// <summary>
  /// All three lists are interface-typed, so each concrete info type is registered here for
  /// round-tripping.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.ToolLibrary")]
  [KnownType(typeof(InventoryInfo))]
  [KnownType(typeof(ToolProductInfo))]
  [KnownType(typeof(ToolAssemblyInfo))]
  public class ToolLibraryInfo : IToolLibraryInfo
  {
    [DataMember]
    public List<IToolAssemblyInfo> Tools { get; set; }

    [DataMember]
    public List<IToolProductInfo> Items { get; set; }

    [DataMember]
    public List<IInventoryInfo> Inventories { get; set; }
  }
}
