/*
 * Carries one shipping carrier's identifier, display name, account number and whether it is the
 * default choice; all four values are fixed by the constructor and exposed read-only.
 */
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.Data.eCommerce
{
    public class CarrierInfo : ICarrierInfo
    {
        #region Constructors
        public CarrierInfo(string carrierId, string name, string accountNo, bool isDefault)
        {
            CarrierId = carrierId;
            Name = name;
            AccountNo = accountNo;
            IsDefault = isDefault;
        }
        #endregion
        #region Properties
        public string CarrierId { get; private set; }
        public string Name { get; private set; }
        public string AccountNo { get; private set; }
        public bool IsDefault { get; private set; }
        #endregion
    }
}
