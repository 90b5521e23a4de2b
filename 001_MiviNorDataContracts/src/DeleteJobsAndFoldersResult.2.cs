namespace MiviNor.DataContracts {
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	public partial class DeleteJobsAndFoldersResult : DataContractsInterface.IDeleteJobsAndFoldersResult {
	}
}
