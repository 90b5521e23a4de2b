/*
 * Base purchasing account contract shared by the user and customer account types: id, type, name,
 * default flag, brand restrictions, and flags for completeness and editability.
 */
using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.PurchasingAccount
{
    [DataContract(Namespace = "MiviNor.DataContracts.PurchasingAccount")]
    public class PurchasingAccountInfo : IPurchasingAccountInfo
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// The type is serialized as a short and exposed as PurchasingAccountType through a cast.
        /// </summary>
        [DataMember]
        private short _type;
        public PurchasingAccountType Type
        {
            get => (PurchasingAccountType)_type;
            set => _type = (short)value;
        }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        [DataMember]
        private List<short> _restrictedToBrands;
        public List<Brand> RestrictedToBrands
        {
            // Each get converts the stored shorts into a new Brand list, so adding to the returned
            // list changes nothing and updates must assign a whole list. Null stays null in both
            // directions.
            get => _restrictedToBrands?.Select(b => (Brand)b).ToList();
            set => _restrictedToBrands = value == null ? null : value.Select(v => (short)v).ToList();
        }
        [DataMember]
        public bool IsUserInputComplete { get; set; }
        [DataMember]
        public bool IsEditable { get; set; }
    }
}
