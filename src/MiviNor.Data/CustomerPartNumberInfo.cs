/*
 * Immutable record that ties an object id and order number to a part number for one brand, with a
 * flag for tool boss part numbers.
 */
using MiviNor.Enumerations;
using Enum = MiviNor.Enumerations.Enum;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class CustomerPartNumberInfo : ICustomerPartNumberInfo
    {
        public long ObjectId { get; private set; }
        public string OrderNumber { get; private set; }
        public string PartNumber { get; private set; }
        public bool IsToolBossPartNumber { get; private set; }
        public Enum.Brand Brand { get; private set; }

        /// <summary>
        /// The constructor takes the brand before the flag, while the properties list them the
        /// other way round.
        /// </summary>
        public CustomerPartNumberInfo(long objectId, string orderNumber, string partNumber, Enum.Brand brand,
        bool isToolBossNumber)
        {
            ObjectId = objectId;
            OrderNumber = orderNumber;
            PartNumber = partNumber;
            IsToolBossPartNumber = isToolBossNumber;
            Brand = brand;
        }
    }
}
