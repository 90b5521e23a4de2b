using MiviNor.DataContractsInterface;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
  /// <summary>
  /// Map values hold interface-typed parts, resolved through the KnownType declaration.
  /// </summary>
  [DataContract(Namespace = Finals.Namespace), KnownType(typeof(ToolProductSparePart))]
  public class ToolProductSpareParts : IToolProductSpareParts
  {
    #region Properties
    [DataMember]
    public Dictionary<long, List<IToolProductSparePart>> ToolItemSpareParts { get; set; }
    #endregion Properties
  }
}
