/*
 * Customer purchasing account whose user list is a concrete List of JaldetiaUserInfo instead of
 * the interface-typed list in JaldetiaCustomerAccountInfo, so the list needs no known-type
 * declaration. The parameterless constructor leaves every member at its default. The copying
 * constructor fills both this type's members and those inherited from PurchasingAccountInfo.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.PurchasingAccount
{
    [DataContract(Namespace = "MiviNor.DataContracts.PurchasingAccount")]
    public class JaldetiaCustomerAccountInfoWeb : PurchasingAccountInfo
    {
        [DataMember]
        public string ShipTo { get; set; }

        [DataMember]
        public string SoldTo { get; set; }

        [DataMember]
        public string SalesOrg { get; set; }

        [DataMember]
        public string ShipToName { get; set; }

        [DataMember]
        public string SoldToName { get; set; }

        [DataMember]
        public bool? IsValid { get; set; }

        [DataMember]
        public List<JaldetiaUserInfo> JaldetiaUserInfos { get; set; }

        public JaldetiaCustomerAccountInfoWeb()
        { }
        /// <summary>
        /// Copies a JaldetiaCustomerAccountInfo into the concrete-list form. accountInfo and its
        /// JaldetiaUserInfos must not be null, and every user entry must be a JaldetiaUserInfo, otherwise
        /// Cast throws.
        /// </summary>
        public JaldetiaCustomerAccountInfoWeb(JaldetiaCustomerAccountInfo accountInfo)
        {
            this.ShipTo = accountInfo.ShipTo;
            this.SoldTo = accountInfo.SoldTo;
            this.SalesOrg = accountInfo.SalesOrg;
            this.ShipToName = accountInfo.ShipToName;
            this.SoldToName = accountInfo.SoldToName;
            this.IsValid = accountInfo.IsValid;
            // Cast followed by ToList builds a new list, so adding or removing users on either
            // account leaves the other unchanged, though both lists point to the same user
            // objects.
            this.JaldetiaUserInfos = accountInfo.JaldetiaUserInfos.Cast<JaldetiaUserInfo>().ToList();

            this.Id = accountInfo.Id;
            this.Name = accountInfo.Name;
            this.Type = accountInfo.Type;
            this.IsDefault = accountInfo.IsDefault;
            // Reading and writing through the converting property builds a fresh brand list, so
            // the copy does not share that list with the source.
            this.RestrictedToBrands = accountInfo.RestrictedToBrands;
            this.IsUserInputComplete = accountInfo.IsUserInputComplete;
            this.IsEditable = accountInfo.IsEditable;
        }
    }
}
