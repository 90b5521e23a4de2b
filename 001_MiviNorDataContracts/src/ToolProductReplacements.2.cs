using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;
using System.Linq;
using System.Collections.Generic;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts
{
  /// <summary>
  /// Both lists hold interface-typed items; ParentChildObject is declared known so the serializer
  /// can resolve them.
  /// </summary>
  [DataContract(Namespace = Finals.Namespace), KnownType(typeof(ParentChildObject))]
  public class ToolProductReplacements : IToolProductReplacements
  {
    #region Properties
    [DataMember]
    public List<IParentChildObject> ConnectableReplacements { get; set; }

    [DataMember]
    public List<IParentChildObject> NonConnectableReplacements { get; set; }
    #endregion Properties
    #region Constructors
    public ToolProductReplacements()
    {
      // Lists start empty so the Has and Item checks work on a new instance; after deserialization
      // they are null if the payload omitted them, and those checks then throw.
      ConnectableReplacements = new List<IParentChildObject>();
      NonConnectableReplacements = new List<IParentChildObject>();
    }
    #endregion Constructors
    #region Methods
    public bool HasReplacements() { return HasConnectables() || HasNonConnectables(); }

    public bool HasConnectables() { return ConnectableReplacements.Any(); }

    public bool HasNonConnectables() { return NonConnectableReplacements.Any(); }

    /// <summary>
    /// Matches by ObjectId only; the same id may also appear in the non-connectable list.
    /// </summary>
    public bool ItemIsConnectable(long objectId)
    {
      return ConnectableReplacements.Any(cr => cr.ObjectId == objectId);
    }

    public bool ItemIsNotConnectable(long objectId)
    {
      return NonConnectableReplacements.Any(cr => cr.ObjectId == objectId);
    }
    #endregion Methods
  }
}
