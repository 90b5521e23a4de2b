/*
 * A quote request: the target distributors and a message, both settable.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface IRequestedQuoteInfo
    {
        IEnumerable<IDistributorInfo> DistributorInfos { get; set; }
        string Message { get; set; }
    }
}
