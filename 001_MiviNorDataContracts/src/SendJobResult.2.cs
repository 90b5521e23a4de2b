using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
  /// <summary>
  /// Result of sending a job, including the target address and the job id.
  /// </summary>
  [DataContract(Namespace = Finals.Namespace)]
  public class SendJobResult: ISendJobResult
  {
    #region Properties
    [DataMember]
    public JobOperationResult JobOperationResult { get; set; }

    [DataMember]
    public string SendJobToEmailAddress { get; set; }

    [DataMember]
    public long JobId { get; set; }
    #endregion Properties
  }
}
