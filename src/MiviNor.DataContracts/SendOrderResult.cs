/*
 * Reports the outcome of sending an order: the operation result plus two long ids, the sent-order
 * id and the order id.
 */
#region

using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

#endregion

namespace MiviNor.DataContracts
{
    [DataContract( Namespace = Ns.MiviNorDataContracts)]
    public class SendOrderResult : ISendOrderResult
    {
        #region Properties

        [DataMember]
        public OrderOperationResult OrderOperationResult { get; set; }

        [DataMember]
        public long SentOrderId { get; set; }

        [DataMember]
        public long OrderId { get; set; }

        #endregion
    }
}
