/*
 * Combines a send-job result with a list of per-item collaboration results.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    public interface ICollaborationSendJobResult
    {
        ISendJobResult SendJobResult { get; }

        List<ICollaborationServiceResult> CollaborationResults { get; }
    }
}
