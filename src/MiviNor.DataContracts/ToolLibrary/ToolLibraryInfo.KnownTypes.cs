using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContracts.InventoryServices;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.DataContractsInterface.ToolLibrary;

namespace MiviNor.DataContracts.ToolLibrary
{
  [KnownType(typeof(ToolProductInfo))]
  public partial class ToolLibraryInfo
  {
  }
}
