namespace MiviNor.DataContracts {
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using DataContractsInterface;

	/// <summary>
	/// Each dictionary maps a source item id or object id to the order item created from it.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	[KnownType(typeof(CollaborationServiceResult))]
	public class AddItemsToOrderResult : IAddItemsToOrderResult {
		[DataMember]
		public long OrderId { get; set; }

		[DataMember]
		public Dictionary<long, long> ToolItemIdToOrderItemId { get; set; }

		[DataMember]
		public Dictionary<long, long> MiscItemIdToOrderItemId { get; set; }

		[DataMember]
		public Dictionary<long, long> SparePartObjectIdToOrderItemId { get; set; }

		/// <summary>
		/// Items of different kinds are kept in separate dictionaries, so an id is only unique
		/// within its own dictionary.
		/// </summary>
		[DataMember]
		public Dictionary<long, long> ProductObjectIdToOrderItemId { get; set; }

		/// <summary>
		/// Holds a CollaborationOperationResult and LockInfo(only set if lock fail) for assemblies the order wasn't created for.
		/// </summary>
		[DataMember]
		public List<ICollaborationServiceResult> FailedForToolAssemblyIds { get; set; }

		/// <summary>
		/// Sent as its own number, so it is not worked out from the dictionaries.
		/// </summary>
		[DataMember]
		public int OrderItemCount { get; set; }
	}
}
