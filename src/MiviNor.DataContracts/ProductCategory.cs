/*
 * Wraps a single AssemblyItemGroup value so a product category can travel as a data contract.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContractsInterface;
    using MiviNor.Enumerations.Pub;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ProductCategory : IProductCategory
    {
        #region IProductCategory members

        [DataMember]
        public AssemblyItemGroup ItemGroup { get; set; }
        #endregion
    }
}
