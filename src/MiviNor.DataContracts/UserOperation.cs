/*
 * Data contract carrying a single UserOperationResult value for a user operation.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class UserOperation : IUserOperation
    {
        [DataMember]
        public UserOperationResult UserOperationResult { get; set; }
    }
}
