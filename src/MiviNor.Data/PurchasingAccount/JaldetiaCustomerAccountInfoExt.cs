using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Data.PurchasingAccount
{
    /// <summary>
    /// This is the complete purchasing account info. The member variables are kept completely
    /// separate from the JaldetiaCustomerAccountInfo.
    /// </summary>
    public class JaldetiaCustomerAccountInfoExt : PurchasingAccountInfoExt,IJaldetiaCustomerAccountInfoExt
    {
        /// <summary>
        /// Without customer info only the base fields are set. Without user infos JaldetiaUserInfos
        /// stays null, not empty.
        /// </summary>
        public JaldetiaCustomerAccountInfoExt(IPurchasingAccountInfo purchasingAccountInfo, IJaldetiaCustomerAccountInfo jaldetiaCustomerAccountInfo) : base(purchasingAccountInfo)
        {
            if (jaldetiaCustomerAccountInfo == null)
            {
                return;
            }

            ShipTo = jaldetiaCustomerAccountInfo.ShipTo;
            SoldTo = jaldetiaCustomerAccountInfo.SoldTo;
            IsValid = jaldetiaCustomerAccountInfo.IsValid;
            SalesOrg = jaldetiaCustomerAccountInfo.SalesOrg;
            ShipToName = jaldetiaCustomerAccountInfo.ShipToName;
            SoldToName = jaldetiaCustomerAccountInfo.SoldToName;

            if (jaldetiaCustomerAccountInfo.JaldetiaUserInfos == null)
            {
                return;
            }

            // Each user is wrapped with its own IsSelected flag as the initial selection state.
            IList<ISelectableObject<IJaldetiaUserInfoExt>> selectableJaldetiaUserInfoExts = new List<ISelectableObject<IJaldetiaUserInfoExt>>(jaldetiaCustomerAccountInfo.JaldetiaUserInfos
                                                                                                                                        .Select(info=> new SelectableObject<IJaldetiaUserInfoExt>(
                                                                                                                                               new JaldetiaUserInfoExt(info),
                                                                                                                                               info.IsSelected)));
            // BindingList is used so bound views are notified when users are added or removed.
            JaldetiaUserInfos = new BindingList<ISelectableObject<IJaldetiaUserInfoExt>>(selectableJaldetiaUserInfoExts);
        }

        /// <summary>
        /// Creates a new, editable account of the given type. Base fields keep their defaults, and
        /// JaldetiaUserInfos is null.
        /// </summary>
        public JaldetiaCustomerAccountInfoExt(PurchasingAccountType accountType)
        {
            Type = accountType;
        }

        #region IJaldetiaCustomerAccountInfoExt

        public string ShipToName { get; set; }

        public string SoldToName { get; set; }

        public string ShipTo { get; set; }

        public string SoldTo { get; set; }

        public string SalesOrg { get; set; }

        public bool? IsValid { get; set; }

        public BindingList<ISelectableObject<IJaldetiaUserInfoExt>> JaldetiaUserInfos { get; private set; }

        #endregion IJaldetiaCustomerAccountInfoExt
    }
}
