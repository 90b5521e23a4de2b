using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Enumerations.Shop;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.DataContracts.PurchasingAccount
{
    /// <summary>
    /// Conatins purchasing account data
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.PurchasingAccount")]
    public class PurchasingAccountInfo : IPurchasingAccountInfo
    {
        /// <summary>
        /// The wire carries the enum and brand list as shorts; the typed properties below only
        /// convert, so these fields are the serialized state.
        /// </summary>
        [DataMember] private short _type;
        [DataMember] private List<short> _restrictedToBrands;

        /// <inheritdoc />
        [DataMember] public int Id { get; set; }

        /// <inheritdoc />
        public PurchasingAccountType Type
        {
            // Any short round-trips, including values with no named PurchasingAccountType member.
            get => (PurchasingAccountType)_type;
            set => _type = (short)value;
        }

        /// <inheritdoc />
        [DataMember] public string Name { get; set; }

        /// <inheritdoc />
        [DataMember] public bool IsDefault { get; set; }

        /// <inheritdoc />
        public List<Enumerations.Enum.Brand> RestrictedToBrands
        {
            // Null stays null on both sides; each read builds a new list, so adding to the
            // returned list does not change _restrictedToBrands.
            get => _restrictedToBrands?.Select(b => (Enumerations.Enum.Brand)b).ToList();
            set => _restrictedToBrands = value?.Select(v => (short)v).ToList();
        }

        /// <inheritdoc />
        [DataMember] public bool IsUserInputComplete { get; set; }

        /// <inheritdoc />
        [DataMember] public bool IsEditable { get; set; }
    }
}
