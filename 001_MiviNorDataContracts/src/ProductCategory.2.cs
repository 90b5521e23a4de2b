using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Pub;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
  /// <summary>
  /// Names a product category by its assembly item group.
  /// </summary>
  [DataContract(Namespace = Finals.Namespace)]
  public class ProductCategory : IProductCategory
  {
    #region Properties
    [DataMember]
    public AssemblyItemGroup ItemGroup { get; set; }
    #endregion Properties
  }
}
