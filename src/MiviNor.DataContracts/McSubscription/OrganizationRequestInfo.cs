/*
 * Organization request record with an id, status, request time, company name and two email
 * addresses. It carries no data contract attributes.
 */
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.Enumerations.User;
using System;

namespace MiviNor.DataContracts.McSubscription
{
    public class OrganizationRequestInfo : IOrganizationRequestInfo
    {
        public int OrganizationRequestId { get; set; }
        public OrganizationRequestStatus RequestStatus { get; set; }
        public DateTime RequestDateUtc { get; set; }
        public string OrganizationCompanyName { get; set; }
        /// <summary>
        /// UserEmailAddress and RequestUserEmailAddress are separate members and can hold different
        /// addresses.
        /// </summary>
        public string UserEmailAddress { get; set; }
        public string RequestUserEmailAddress { get; set; }
    }
}
