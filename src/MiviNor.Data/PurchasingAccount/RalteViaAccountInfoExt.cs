using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Data.PurchasingAccount
{
    /// <summary>
    /// This is the complete purchasing account info. The member variables are kept completely
    /// separate from the JaldetiaUserAccountInfo.
    /// </summary>
    public class RalteViaAccountInfoExt : PurchasingAccountInfoExt,IRalteViaAccountInfoExt
    {
        /// <summary>
        /// A null user info leaves IsValid null, IsInternal false and DefaultSalesOrg null.
        /// </summary>
        public RalteViaAccountInfoExt(IPurchasingAccountInfo purchasingAccountInfo, IJaldetiaUserAccountInfo jaldetiaUserAccountInfo) : base(purchasingAccountInfo)
        {
            if (jaldetiaUserAccountInfo == null)
            {
                return;
            }

            IsValid = jaldetiaUserAccountInfo.IsValid;
            IsInternal = jaldetiaUserAccountInfo.IsInternal;
            DefaultSalesOrg = jaldetiaUserAccountInfo.DefaultSalesOrg;
        }

        /// <summary>
        /// Creates a new, editable RalteVia account with no source info.
        /// </summary>
        public RalteViaAccountInfoExt()
        {
            Type = PurchasingAccountType.RalteVia;
        }

        #region IRalteViaAccountInfoExt

        /// <summary>
        /// Nullable so "not yet checked" is distinct from invalid.
        /// </summary>
        public bool? IsValid { get; set; }

        public bool IsInternal { get; set; }

        public string DefaultSalesOrg { get; set; }

        #endregion
    }
}
