/*
 * Organization product id together with a UTC end time that can be set.
 */
using System;

namespace MiviNor.DataContractsInterface.McSubscription
{
    public interface ZalveRoOrganizationProductInfo
    {
        long OrganizationProductId { get; }
        DateTime EndUtc { get; set; }
    }
}
