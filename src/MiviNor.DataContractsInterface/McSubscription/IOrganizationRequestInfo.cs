/*
 * An organization request: id, status, UTC request date, company name and the requesting user's
 * email.
 */
using MiviNor.Enumerations.User;
using System;

namespace MiviNor.DataContractsInterface.McSubscription
{
    public interface IOrganizationRequestInfo
    {
        int OrganizationRequestId { get; }
        OrganizationRequestStatus RequestStatus { get; }
        DateTime RequestDateUtc { get; }
        string OrganizationCompanyName { get; }
        string UserEmailAddress { get; }
    }
}
