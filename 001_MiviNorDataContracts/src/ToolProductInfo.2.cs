using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;
using System.Collections.Generic;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Constants;
using MiviNor.Common;

namespace MiviNor.DataContracts
{
  /// <summary>
  /// SpareParts is typed by interface, so ToolProductSparePart must be declared known for
  /// serialization to resolve it.
  /// </summary>
  [DataContract(Namespace = Finals.Namespace), KnownType(typeof(ToolProductSparePart))]
  public class ToolProductInfo : DatabaseObject, IToolProductInfo
  {
    #region Properties
    [DataMember]
    public string MaterialNumber { get; set; }
    
    [DataMember]
    public string CatalogNumber { get; set; }

    [DataMember]
    public string CatalogNumberAlt { get; set; }

    [DataMember]
    public string Grade { get; set; }

    [DataMember]
    public string Description { get; set; }

    [DataMember]
    public Brand Brand { get; set; }

    [DataMember]
    public string McPartNumber { get; set; }

    [DataMember]
    public IList<IToolProductSparePart> SpareParts { get; set; }

    [DataMember]
    public string SparePartImageFileName { get; set; }

    [DataMember]
    public long ParentNodeId { get; set; }
    
    /// <summary>
    /// Nullable so that "not known" stays distinct from false across the wire.
    /// </summary>
    [DataMember]
    public bool? IsSparePart { get; set; }
    
    [DataMember]
    public bool? IsCustomTool { get; set; }

    [DataMember]
    public ToolStatus Status { get; set; }

    /// <summary>
    /// Plain bool, so an absent value deserializes as false.
    /// </summary>
    [DataMember]
    public bool SupportsMachineAdapterAdvisor { get; set; }
    #endregion Properties
  }
}
