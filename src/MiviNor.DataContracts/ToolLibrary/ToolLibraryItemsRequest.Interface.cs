using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.ToolLibrary;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts.ToolLibrary
{
  [KnownType(typeof(QueryContextFields))]
  public partial class ToolLibraryItemsRequest : IToolLibraryItemsRequest
  {
  }
}
