using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.ToolLibrary;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts.ToolLibrary
{
  [DataContract(Namespace = "MiviNor.DataContracts.ToolLibrary")]
  [KnownType(typeof(QueryContextFields))]
  public class ToolLibraryItemsRequest : IToolLibraryItemsRequest
  {
    [DataMember]
    public IQueryContextFields QueryContext { get; set; }

    /// <summary>
    /// Keys are stored as short, so the wire contract does not depend on the Brand enum. Any short
    /// value arrives, including ones with no named Brand.
    /// </summary>
    [DataMember]
    private Dictionary<short, List<long>> _objectIdsPerBrand;

    public Dictionary<Brand, List<long>> ObjectIdsPerBrand
    {
      get
      {
        // Each get builds a new dictionary, so adding to the returned one has no effect on this
        // object. The inner lists are shared, though, so changes to them do affect it.
        return _objectIdsPerBrand?.ToDictionary(kv => (Brand) kv.Key, kv => kv.Value);
      }
      set
      {
        // Assigning null clears the map. Each Brand key converts to a short through its numeric
        // value.
        _objectIdsPerBrand = value?.ToDictionary(kv => (short) kv.Key, kv => kv.Value);
      }
    }

    [DataMember]
    public bool OwnedByCurrentUserOnly { get; set; }
  }
}
