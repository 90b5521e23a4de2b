namespace MiviNor.DataContracts {
	using System.Runtime.Serialization;
	using DataContractsInterface;
	using Enumerations.Constants;
	
	/// <summary>
	/// Result code for deleting the entity with the given id.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	public class DeleteOperationResult : IDeleteOperationResult {
		[DataMember]
		public DeleteOperationResultEnum OperationResultEnum { get; set; }
		[DataMember]
		public long Id { get; set; }
	}
}
