using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.User;
using System;

namespace MiviNor.DataContractsInterface.McSubscription
{
    /// <summary>
    /// This interface specifies the functionality of a organization.
    /// </summary>
    public interface IOrganizationInfo
    {
        /// <summary>
        /// Unique id of the organization in MiviNor.
        /// </summary>
        int OrganizationId { get; set; }
        /// <summary>
        /// Official name of the organization.
        /// </summary>
        string OrganizationName { get; set; }
        /// <summary>
        /// Postal address of the organization.
        /// </summary>
        IAddressInfo AddressInfo { get; set; }
        /// <summary>
        /// Contact email of the organization.
        /// </summary>
        string EmailAddress { get; set; }
        string IpAddress { get; set; }
        /// <summary>
        /// Industry id along with the other industry informed by the company.
        /// </summary>
        Int16? IndustryId { get; set; }
        string OtherIndustry { get; set; }
        /// <summary>
        /// Number of employees in the company.
        /// </summary>
        Int32? NumberOfEmployees { get; set; }
        /// <summary>
        /// When false, the organization is inactive.
        /// </summary>
        bool IsActive { get; set; }
    }
}
