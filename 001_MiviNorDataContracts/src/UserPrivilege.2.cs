using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using System;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
  /// <summary>
  /// Enums are stored as short fields, so the contract carries numeric values.
  /// </summary>
  [DataContract(Namespace = Finals.Namespace)]
  public class UserPrivilege : IUserPrivilege
  {
    #region Properties
    [DataMember]
    private short _privilegeId;
    public PrivilegeId PrivilegeId
    {
      get { return (PrivilegeId)_privilegeId; }
      set { _privilegeId = (short)value; }
    }
    [DataMember]
    private short _brandId;
    /// <summary>
    /// Brand.All is rejected, so a privilege is tied to a single brand.
    /// </summary>
    public Brand BrandId
    {
      get { return (Brand)_brandId; }
      set
      {
        // The check runs only through the setter; deserialization writes _brandId directly and
        // skips it.
        if (value == Brand.All) { throw new ArgumentOutOfRangeException(nameof(BrandId), value, "Value 'All' is not allowed here."); }
        _brandId = (short)value;
      }
    }
    #endregion Properties
  }
}
