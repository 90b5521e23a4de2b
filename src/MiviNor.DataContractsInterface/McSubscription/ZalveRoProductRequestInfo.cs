/*
 * A product request's id, its Subscr status and its request date.
 */
using MiviNor.Enumerations.Subscr;
using System;

namespace MiviNor.DataContractsInterface.McSubscription
{
    public interface ZalveRoProductRequestInfo
    {
        int OrganizationProductRequestId { get; }
        Status Status { get; }
        DateTime RequestDate { get; }
    }
}
