/*
 * Holds one job feature's provider ids, name, units, sequence and a name-to-value parameter
 * dictionary. It is built either from direct values or from an IJobFeatureInfo whose parameters
 * arrive as two parallel comma-separated strings. The second constructor pairs those strings
 * element by element into Parameters, while the first stores a dictionary as given. ToString
 * renders the fields and every parameter pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class JobFeatureInfoExt: IJobFeatureInfoExt
    {
        /// <summary>
        /// JobFeatureId stays 0 and ToolAssemblyInfos stays null here, and the caller's dictionary
        /// is kept by reference, so later changes to it show through Parameters.
        /// </summary>
        public JobFeatureInfoExt(int featureId, short featureProviderId, short ruleProviderId, short rankingProviderId, int featureSequenceId, string featureName, Enumerations.Constants.Units unit, Dictionary<string, string> parameters, int sequence = 0, string externalId = null)
        {
            FeatureId = featureId;
            FeatureProviderId = featureProviderId;
            RuleProviderId = ruleProviderId;
            RankingProviderId = rankingProviderId;
            FeatureSequenceId = featureSequenceId;
            FeatureName = featureName;
            UnitSystem = unit;
            ExternalId = externalId;

            // A null dictionary becomes an empty one, so Parameters is never null after this
            // constructor.
            Parameters = parameters ?? new Dictionary<string, string>();
            Sequence = sequence;
        }

        public JobFeatureInfoExt(IJobFeatureInfo info)
        {
            if (info == null) { throw new ArgumentNullException("info"); }

            JobFeatureId = info.JobFeatureId;
            FeatureId = info.FeatureId;
            FeatureProviderId = info.FeatureProviderId;
            RuleProviderId = info.RuleProviderId;
            RankingProviderId = info.RankingProviderId;
            FeatureName = info.FeatureName;
            FeatureSequenceId = info.FeatureSequenceId;
            UnitSystem = info.UnitSystem;
            Sequence = info.Sequence;
            ExternalId = info.ExternalId;
            ToolAssemblyInfos = info.ToolAssemblyInfos;

            // If either string is null, Parameters is left null, which ToString prints as N/A.
            if (info.FeatureParameters != null && info.FeatureValues != null)
            {
                var separator = new[] { ',' };
                // Split keeps empty entries, so "a,,b" gives three names, the middle one empty.
                var paramNames = info.FeatureParameters.Split(separator);
                var paramValues = info.FeatureValues.Split(separator);
                // Counts must match exactly, so "a,b" with "1" throws instead of pairing
                // partially.
                if (paramNames.Length != paramValues.Length)
                {
                    throw new Exception("Number of CSV elements in FeatureParameters must match number of CSV elements in FeatureValues");
                }
                Parameters = new Dictionary<string, string>();
                for (var i = 0; i < paramNames.Length; ++i)
                {
                    // Duplicate names keep their first value: names "a,b,a" with values "1,2,3"
                    // give {a=1, b=2}.
                    if (!Parameters.ContainsKey(paramNames[i]))
                    {
                        Parameters.Add(paramNames[i], paramValues[i]);
                    }
                }
            }
        }
		
        public long JobFeatureId { get; set; }
        public int FeatureId { get; private set; }
        public short FeatureProviderId { get; set; }
        public short RuleProviderId { get; set; }
        public short RankingProviderId { get; set; }
    	public string FeatureName { get; set; }
		public int? FeatureSequenceId { get; set; }
		public Units UnitSystem { get; set; }
		public int Sequence { get; set; }
        public string ExternalId { get; private set; }
        public IList<IToolAssemblyInfo> ToolAssemblyInfos { get; private set; }
        public Dictionary<string, string> Parameters { get; set; }
        /// <summary>
        /// Neither constructor sets MachineId or MachineComponentId, so both stay 0 until assigned.
        /// </summary>
        public long MachineId { get; set; }
        public long MachineComponentId { get; set; }

    	public override string ToString()
    	{
    	    // Each pair is appended as "key=value, ", so a non-empty list ends with a trailing
    	    // comma and space, and an empty dictionary prints nothing after "Parameters: ".
    	    return string.Format("JobFeatureInfoExt: JobFeatureId={0}, Name={1}, FeatureId={2}, FeatureProviderId={6}, RuleProviderId={7}, RankingProviderId={8}FeatureSequenceId={3}, Units={4}, Parameters: {5}",
                JobFeatureId, FeatureName, FeatureId, FeatureSequenceId, UnitSystem,
                Parameters != null ? Parameters.Aggregate("", (keyString, pair) => keyString + pair.Key + "=" + pair.Value + ", ") : "N/A", FeatureProviderId, RuleProviderId, RankingProviderId);
        }
    }
}
