/*
 * Pairs the id of one entity with the DeleteOperationResultEnum value returned for deleting it.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{    
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class DeleteOperationResult : IDeleteOperationResult
    {
        [DataMember]
        public DeleteOperationResultEnum OperationResultEnum { get; set; }

        [DataMember]
        public long Id { get; set; }
    }
}
