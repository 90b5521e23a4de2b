/*
 * One tool registration quote: id, equipment type, quantity, target product name, failure reason
 * and its linked request.
 */
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Crm;

namespace MiviNor.DataContractsInterface
{
    public interface IToolRegistrationQuoteInfo
    {
        long Id { get; }
        string EquipmentType { get; }
        int Quantity { get; }
        string ApplyToProductName { get; }
        FailureReason FailureReason { get; }
        IToolRegistrationRequestInfo ToolRegistrationRequest { get; }
    }
}
