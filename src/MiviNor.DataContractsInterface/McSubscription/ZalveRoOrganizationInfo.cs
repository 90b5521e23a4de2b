using MiviNor.DataContractsInterface.User;
using System;

namespace MiviNor.DataContractsInterface.McSubscription
{
    public interface ZalveRoOrganizationInfo
    {
        /// <summary>
        /// Unique id of the organization in MiviNor.
        /// </summary>
        int OrganizationId { get; }
        /// <summary>
        /// Official name of the organization.
        /// </summary>
        string OrganizationName { get; }
        /// <summary>
        /// Address from which the organization was registered.
        /// </summary>
        string IPAddress { get; }
        /// <summary>
        /// Id of the industry.
        /// </summary>
        Int16? IndustryId { get; }
        /// <summary>
        /// Free text industry used when IndustryId does not fit.
        /// </summary>
        string OtherIndustry { get; }
        /// <summary>
        /// The country id as defined in the oav database. It is the Id of the Abbreviation.
        /// </summary>
        Int16? CountryId { get; }
        /// <summary>
        /// The 2-letter Country code of the Country.  Some examples of 2-letter country codes are...     
        ///     US - United States
        ///     AU - Australia
        ///     CA - Canada
        ///     GB - United Kingdom
        ///     FI - Finland
        ///     JP - Japan
        ///     DE - Germany
        ///     IN - India
        ///     SE - Sweden
        ///     ZA - South Africa
        ///     
        /// Please refer to https://en.wikipedia.org/wiki/ISO_3166-1_alpha-2 for a complete listing.
        /// </summary>
        string CountryCode { get; }
        /// <summary>
        /// The official English country name assigned in the ISO 3166-1 english name standard (ISO 3166-1 in English) - look for the entry under
        /// official country names in the Wikipedia.
        /// </summary>
        string CountryName { get; }
        /// <summary>
        /// Number of employees in the company.
        /// </summary>
        Int32? NumberOfEmployees { get; }
        /// <summary>
        /// Language id in which the emails should be sent to the organization. The id is of the abbreviation as defined in oav database.
        /// </summary>
        Int16? LanguageId { get; }
        /// <summary>
        /// VAT number checked on VatValidationDate.
        /// </summary>
        string VatIdentificationId { get; }
        /// <summary>
        /// Currency id for the organization.
        /// </summary>
        Int16? CurrencyTypeId { get; }
        /// <summary>
        /// Date on which vat validation happened.
        /// </summary>
        DateTime? VatValidationDate { get; }
        IAddressInfo BillingAddress { get;  }
    }
}
