using System.Collections.Generic;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Crm;

namespace MiviNor.DataContractsInterface
{
    public interface IToolRegistrationRequestInfo
    {
        /// <summary>
        /// Assigned by the server.
        /// </summary>
        long Id { get;}

        /// <summary>
        /// Machines the tools are registered for.
        /// </summary>
        List<long> NcMachineIds { get; set; }
        /// <summary>
        /// Only populated after it is completed.
        /// </summary>
        long QuoteResponseId { get; }

        /// <summary>
        /// Only populated after it is completed.
        /// </summary>
        long QuoteRequestId { get; set; }

        /// <summary>
        /// Request author's User ID
        /// </summary>
        long UserId { get; set; }

        /// <summary>
        /// This property is set on the server only, caller cannot set. This gets information from the linked QuoteRequest
        /// instance. 
        /// </summary>
        ToolRegistrationApplication Application { get; }

        /// <summary>
        /// Order the tools come from; OrderSource has to agree with it.
        /// </summary>
        long OrderId { get; set; }

        /// <summary>
        /// Feature master the request belongs to.
        /// </summary>
        long FeatureMasterId { get; set; }

        /// <summary>
        /// When true, the workpiece fields below are required.
        /// </summary>
        bool? CheckToolCompatibility { get; set; }

        /// <summary>
        /// Required if CheckToolCompatibility is true
        /// </summary>
        long? WorkpieceMaterialId { get; set; }

        /// <summary>
        /// Required if CheckToolCompatibility is true
        /// </summary>
        decimal? WorkpieceHardness { get; set; }

        /// <summary>
        /// Required if CheckToolCompatibility is true
        /// </summary>
        decimal? WorkpieceTensileStrength { get; set; }

        /// <summary>
        /// non UI flag, for DSS to send the tool registration email to CSR group
        /// </summary>
        string ExternalNotificationEmailToRecepients { get; set; }

        /// <summary>
        /// required if ExternalNotificationEmailToRecepients specified
        /// </summary>
        string ExternalNotificationEmailToDisplayName { get; set; }

        /// <summary>
        /// For DSS to specify the order tool is created from. Mismatch of this with the
        /// order flags of the tool will yield error.
        /// </summary>
        OrderSource OrderSource { get; set; }
        /// <summary>
        /// Part number sent on to the downstream system.
        /// </summary>
        string McPartNumberToDBSS { get; set; }
    }
}
