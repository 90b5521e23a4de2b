/*
 * Records the outcome of a tool copy: the selected target, an error flag, and optionally a job and
 * a tool assembly id. If those arguments are omitted, the result has no error, a null job and id
 * 0.
 */
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class CopiedToolResultInfo : ICopiedToolResultInfo
    {
        public SelectedTarget SelectedTarget { get; private set; }
        public IJob Job { get; private set; }
        public long ToolAssemblyId { get; private set; }
        public bool IsErrorOccurredDuringCopy { get; private set; }

        public CopiedToolResultInfo(SelectedTarget target, bool isError = false, IJob job = null, long assemblyId = 0)
        {
            SelectedTarget = target;
            Job = job;
            IsErrorOccurredDuringCopy = isError;
            ToolAssemblyId = assemblyId;
        }
    }
}
