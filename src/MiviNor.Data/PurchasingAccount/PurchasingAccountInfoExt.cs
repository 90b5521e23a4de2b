/*
 * Holds an editable copy of a purchasing account's common fields and keeps a link to the source it
 * was built from. CreatePurchasingAccountInfoExt picks the subclass from the source's Type and
 * casts the source to the interface that subclass reads. Accounts built without a source start
 * editable with default values, and only constructors set the fields with private setters.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Data.PurchasingAccount
{
    /// <summary>
    /// This is the complete purchasing account info. The member variables are kept completely
    /// separate from the PurchasingAccountInfo.
    /// </summary>
    public class PurchasingAccountInfoExt : IPurchasingAccountInfoExt
    {
        /// <summary>
        /// IsForCustomTool is not copied here and stays false.
        /// </summary>
        public PurchasingAccountInfoExt(IPurchasingAccountInfo purchasingAccountInfo)
        {
            Id = purchasingAccountInfo.Id;
            Name = purchasingAccountInfo.Name;
            IsDefault = purchasingAccountInfo.IsDefault;
            Type = purchasingAccountInfo.Type;
            RestrictedToBrands = purchasingAccountInfo.RestrictedToBrands;
            SourcePurchasingAccountInfo = purchasingAccountInfo;
            IsUserInputComplete = purchasingAccountInfo.IsUserInputComplete;
            IsEditable = purchasingAccountInfo.IsEditable;
        }

        public PurchasingAccountInfoExt()
        {
            IsEditable = true;
        }

        public static IPurchasingAccountInfoExt CreatePurchasingAccountInfoExt(IPurchasingAccountInfo purchasingAccountInfo)
        {
            // Returning null here keeps a null source out of the base constructor, which
            // dereferences it.
            if (purchasingAccountInfo == null)
            {
                return null;
            }
            switch (purchasingAccountInfo.Type)
            {
                case PurchasingAccountType.RalteVia:
                    // If the source does not implement the cast interface, the cast yields null
                    // and the subclass keeps only the base fields.
                    return new RalteViaAccountInfoExt(purchasingAccountInfo, purchasingAccountInfo as IJaldetiaUserAccountInfo);
                case PurchasingAccountType.DalnovelCenter:
                    return new DalnovelCenterAccountInfoExt(purchasingAccountInfo, purchasingAccountInfo as IJaldetiaUserAccountInfo);
                // JaldetiaCutter and JaldetiaDrill share the customer-account shape.
                case PurchasingAccountType.JaldetiaCutter:
                case PurchasingAccountType.JaldetiaDrill:
                    return new JaldetiaCustomerAccountInfoExt(purchasingAccountInfo, purchasingAccountInfo as IJaldetiaCustomerAccountInfo);
            }
            // Types without a case, such as any value added to the enum later, yield null rather
            // than a base instance.
            return null;
        }

        public PurchasingAccountType Type { get; set; }

        public bool IsForCustomTool { get; set; }

        public IPurchasingAccountInfo SourcePurchasingAccountInfo { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        public bool IsDefault { get; set; }

        public bool IsUserInputComplete { get; private set; }

        /// <summary>
        /// Copied from the source when there is one, otherwise true from the parameterless
        /// constructor.
        /// </summary>
        public bool IsEditable { get; private set; }

        public List<Brand> RestrictedToBrands { get; private set; }
    }
}
