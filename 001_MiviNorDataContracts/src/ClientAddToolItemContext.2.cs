namespace MiviNor.DataContracts {
	using System.Runtime.Serialization;
	using Filters;

	/// <summary>
	/// Describes where a new tool item goes in an assembly and which item and port it connects to.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	public class ClientAddToolItemContext {
		[DataMember]
		public ClientFilterGroupStates LastFiltersUsed { get; set; }

		[DataMember]
		public long ObjectId { get; set; }
		
		[DataMember]
		public long ParentNodeId { get; set; }
		
		[DataMember]
		public long AssemblyId { get; set; } 
		
		[DataMember]
		public long ToolItemIdToConnectTo { get; set; }

		[DataMember]
		public bool IsMachineSideToolItem { get; set; }

		/// <summary>
		/// Concrete class here, unlike the interface-typed QueryContext elsewhere, so no known type
		/// is needed.
		/// </summary>
		[DataMember]
		public QueryContextFields QueryContextFields { get; set; }

		[DataMember]
		public int ToolItemToConnectToPortNumber { get; set; }

		[DataMember]
		public bool CloseMsPort { get; set; }
	}
}
