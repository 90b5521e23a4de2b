/*
 * Organization profile for the subscription area, holding identity, industry, country, language,
 * currency, VAT and billing address data.
 */
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.DataContractsInterface.User;
using System;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
    public class McOrganizationInfo : ZalveRoOrganizationInfo
    {
        [DataMember]
        public int OrganizationId { get; set; }

        [DataMember]
        public string OrganizationName { get; set; }

        [DataMember]
        public string IPAddress { get; set; }
        /// <summary>
        /// The short? ids are nullable, so industry, country, language or currency can each be
        /// unset and arrive as null.
        /// </summary>
        [DataMember]
        public short? IndustryId { get; set; }
        [DataMember]
        public string OtherIndustry { get; set; }
        [DataMember]
        public short? CountryId { get; set; }
        [DataMember]
        public int? NumberOfEmployees { get; set; }

        [DataMember]
        public short? LanguageId { get; set; }
        [DataMember]
        public string VatIdentificationId { get; set; }

        /// <summary>
        /// CountryCode and CountryName travel as text next to the nullable CountryId, and nothing
        /// here keeps the three in step.
        /// </summary>
        [DataMember]
        public string CountryCode { get; set; }

        [DataMember]
        public string CountryName { get; set; }

        [DataMember]
        public short? CurrencyTypeId { get; set; }

        [DataMember]
        public DateTime? VatValidationDate { get; set; }

        /// <summary>
        /// Interface-typed and without a KnownType on this class, so the concrete address type has
        /// to be made known to the serializer for this member to deserialize.
        /// </summary>
        [DataMember]
        public IAddressInfo BillingAddress { get; set; }
    }
}
