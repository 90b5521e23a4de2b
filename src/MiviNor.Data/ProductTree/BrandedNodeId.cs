/*
 * Identifies a product-tree node by its numeric id together with its brand, so the same id under
 * two brands counts as two keys.
 */
using MiviNor.Enumerations.Enum;
using MiviNor.Interface.ProductTree;

namespace MiviNor.Data.ProductTree
{
    public class BrandedNodeId : IBrandedNodeId
    {
        public long Id { get; private set; }
        public Brand Brand { get; private set; }

        public BrandedNodeId(long id, Brand brand)
        {
            Id = id;
            Brand = brand;
        }

        public override int GetHashCode()
        {
            // XOR of both hashes keeps equal id-and-brand pairs on equal hashes, matching Equals.
            return Id.GetHashCode() ^ Brand.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Comparing exact runtime types means a subclass instance never equals a
            // BrandedNodeId.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            BrandedNodeId objAsBrandNodeId = (BrandedNodeId)obj;

            return Id == objAsBrandNodeId.Id && Brand == objAsBrandNodeId.Brand;
        }
    }
}
