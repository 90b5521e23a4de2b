/*
 * Pairs a brand classification string with a Brand. The Brand is serialized through the private
 * short field _brand, not as an enum.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class MaterialBrandClassification : IMaterialBrandClassification
    {
        [DataMember]
        public string BrandClassification { get; set; }

        [DataMember]
        private short _brand;

        public Brand Brand
        {
            // The cast does not check its value, so a short with no matching Brand member still
            // reads back as a Brand value.
            get { return (Brand)_brand; }
            set { _brand = (short)value; }
        }
    }
}
