namespace MiviNor.DataContracts {
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using Enumerations.Constants;

	/// <summary>
	/// Request to build a tool assembly in a job along with its ordered tool items.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	public class ClientCreateToolAssemblyWithItemsContext {
		[DataMember]
		public QueryContextFields QueryContextFields { get; set; }

		[DataMember]
		public long JobId { get; set; }
		
		[DataMember]
		public string AssemblyTitle { get; set; }

		[DataMember]
		public string AssemblyDescription { get; set; }
		
		[DataMember]
		public bool IsAssemblyTemp { get; set; }

		[DataMember]
		public List<ToolAssemblyInfoRequests> AssemblyInfoRequests { get; set; }
		
		/// <summary>
		/// List order is kept on the wire; the name says items go from machine side to workpiece
		/// side.
		/// </summary>
		[DataMember]
		public List<ClientAddToolItemContext> ToolItemsMsToWpsOrder { get; set; }
	}
}
