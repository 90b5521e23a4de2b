/*
 * Reports the result of deleting one order as the order id plus an OrderOperationResult code.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{    
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class DeleteOrderResult : IDeleteOrderResult
    {
        [DataMember]
        public OrderOperationResult OrderOperationResult { get; set; }

        [DataMember]
        public long OrderId { get; set; }
    }
}
