/*
 * Settable quote response that extends IErrorResult, carrying an id, lists of tool info and tool
 * error results, a default machine description and quantity, and the linked request.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Crm;

namespace MiviNor.DataContractsInterface
{
    public interface IToolRegistrationQuoteResponse: IErrorResult
    {       
        long Id { get; set; }
        List<ToolInfoResult> ToolInfoResults { get; set; }
        List<ToolErrorResult> ToolErrorResults { get; set; }
        string MachineDescriptionDefault { get; set; }
        int MachineQtyDefault { get; set; }
        IToolRegistrationRequestInfo ToolRegistrationRequest { get; set; }
    }
}
