/*
 * Data contract of three integer order counts named for a 30-day window: all orders, distributor
 * orders and direct orders.
 */
namespace MiviNor.DataContracts.UserAdmin
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts.UserAdmin")]
    public class UserOrderInfo
    {
        [DataMember]
        public int TotalOrders30Days {get;set;}
        [DataMember]
        public int TotalDistributorOrders30Days { get; set; }
        [DataMember]
        public int TotalDirectOrders30Days { get; set; }
    }
}
