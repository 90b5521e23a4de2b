/*
 * The ids of the tool registration quotes to approve.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    public interface IToolRegistrationQuoteApprovalInput
    {
        List<long> QuoteIds { get; }
    }
}
