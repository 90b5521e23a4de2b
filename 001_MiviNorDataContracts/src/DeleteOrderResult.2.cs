namespace MiviNor.DataContracts {
	using System.Runtime.Serialization;
	using DataContractsInterface;
	using Enumerations.Constants;
	
	/// <summary>
	/// Result code for deleting the order with the given id.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	public class DeleteOrderResult : IDeleteOrderResult {
		[DataMember]
		public OrderOperationResult OrderOperationResult { get; set; }
		[DataMember]
		public long OrderId { get; set; }
	}
}
