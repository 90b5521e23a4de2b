/*
 * Reports the outcome of sending a job: its JobOperationResult, the email address used and the job
 * id.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContractsInterface;
    using MiviNor.Enumerations.Constants;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class SendJobResult : ISendJobResult
    {
        #region ISendJobResult members

        [DataMember]
        public JobOperationResult JobOperationResult { get; set; }

        [DataMember]
        public string SendJobToEmailAddress { get; set; }

        [DataMember]
        public long JobId { get; set; }

        #endregion
    }
}
