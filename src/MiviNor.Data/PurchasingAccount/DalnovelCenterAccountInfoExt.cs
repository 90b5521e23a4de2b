/*
 * Extends the shared purchasing account fields with user-account data (validity, internal flag,
 * default sales org) for DalnovelCenter accounts, either copied from a source or left blank for a
 * new account.
 */
using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Data.PurchasingAccount
{
    public class DalnovelCenterAccountInfoExt : PurchasingAccountInfoExt,IDalnovelCenterAccountInfoExt
    {
        public DalnovelCenterAccountInfoExt(IPurchasingAccountInfo purchasingAccountInfo, IJaldetiaUserAccountInfo jaldetiaUserAccountInfo) : base(purchasingAccountInfo)
        {
            // Without user account info only the base fields are set and IsValid stays null.
            if (jaldetiaUserAccountInfo == null)
            {
                return;
            }

            IsValid = jaldetiaUserAccountInfo.IsValid;
            IsInternal = jaldetiaUserAccountInfo.IsInternal;
            DefaultSalesOrg = jaldetiaUserAccountInfo.DefaultSalesOrg;
        }

        /// <summary>
        /// Creates a new, editable DalnovelCenter account with no source info.
        /// </summary>
        public DalnovelCenterAccountInfoExt()
        {
            // The implicit base constructor has already set IsEditable to true.
            Type = PurchasingAccountType.DalnovelCenter;
        }

        #region IDalnovelCenterAccountInfoExt

        public bool? IsValid { get; set; }

        public bool IsInternal { get; set; }

        public string DefaultSalesOrg { get; set; }

        #endregion
    }
}
