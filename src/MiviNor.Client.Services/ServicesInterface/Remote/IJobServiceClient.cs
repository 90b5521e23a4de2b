/*
 * Declares job feature and tool assembly calls for a job. Each takes IApplicationSettings and an
 * optional callback.
 */
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IJobServiceClient : IServiceClient
    {
        long CopyJobFeature(long copyFromJobFeatureId, long copyToJobId, IApplicationSettings applicationSettings, OnResult<long> cb = null);
        /// <summary>
        /// The plural copy returns the new ids as a list; CopyJobFeature returns a single long.
        /// </summary>
        List<long> CopyJobFeatures(List<long> copyJobFeatureIds, long copyToJobId, IApplicationSettings applicationSettings, OnResult<List<long>> cb = null);
        /// <summary>
        /// deleteToolAssemblies defaults to true, so deleting features also removes their tool
        /// assemblies unless false is passed.
        /// </summary>
        List<IDeleteOperationResult> DeleteJobFeatures(IApplicationSettings applicationSettings, List<long> jobFeatureIds, bool deleteToolAssemblies = true, OnResult<List<IDeleteOperationResult>> cb = null);
        bool ExpandCollapseAllToolAssemblies(long jobId, bool isCollapsed, IApplicationSettings applicationSettings, OnResult<bool> cb = null);
        /// <summary>
        /// NC machine parameter names and values arrive as two CSV strings, and ranking inputs come
        /// as a name-to-value dictionary. adjustForNcMachine and unit are required.
        /// </summary>
        bool LinkToolAssemblyToRankingData(IApplicationSettings applicationSettings, long toolAssemblyId, long toolItemId, Dictionary<string, string> rankingInputParameterToValue, string ncMachParmNamesCsv, string ncMachParmValuesCsv, bool adjustForNcMachine, Units unit, OnResult<bool> cb = null);
        bool RecoverToolAssembliesForJob(List<long> toolAssembliesIds, IApplicationSettings applicationSettings, OnResult<bool> cb = null);
        /// <summary>
        /// A problem report carries a ReportProblemEnum, a list of extra info strings and a
        /// free-text description.
        /// </summary>
        bool ReportAssemblyProblem(long toolAssemblyId, ReportProblemEnum reportProblemEnum, List<string> additionalInfo, string problemDescription, IApplicationSettings applicationSettings, OnResult<bool> cb = null);
    }
}
