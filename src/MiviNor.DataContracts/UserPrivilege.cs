/*
 * Keeps a privilege and a brand as private Int16 fields, which are the members that get
 * serialized. It exposes them as PrivilegeId and Brand enum properties that cast on every read and
 * write.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.Common.Core;
    using MiviNor.DataContractsInterface;
    using MiviNor.Enumerations.Enum;
    using MiviNor.Enumerations.User;
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents the (BrandId, PrivilegeId) pair.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class UserPrivilege : IUserPrivilege
    {
        [DataMember]
        private Int16 _privilegeId;

        [DataMember]
        private Int16 _brandId;

        #region IUserPrivilege members

        public PrivilegeId PrivilegeId { get { return (PrivilegeId)_privilegeId; } set { _privilegeId = (Int16)value; } }

        public Brand BrandId
        {
            get
            {
                return (Brand)_brandId;
            }

            set
            {
                // Brand.All is refused, so every value set through this property names one
                // specific brand; the ArgumentOutOfRange extension creates the exception that is
                // thrown.
                if (value == Brand.All)
                {
                    throw value.ArgumentOutOfRange("Value 'All' is not allowed here.");
                }

                _brandId = (Int16)value;
            }
        }

        #endregion
    }
}
