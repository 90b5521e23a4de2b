/*
 * Declares rule engine calls: dumping rule data, reading the feature tree, fetching a rule by name
 * and listing application properties and NC machine property groups. It also loads related enum
 * properties and validates a feature parameter script. ValidateFeatureParameterScript is the only
 * call with a callback.
 */
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Constants;
using System;
using System.Collections.Generic;
using Brand = MiviNor.Enumerations.Enum.Brand;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IRuleEngineServiceClient : IServiceClient
    {
        IGenericResponse DumpRuleData(IApplicationSettings applicationSettings);
        IFeatureTree GetFeatureTree(IApplicationSettings applicationSettings, FeatureType featureType = FeatureType.Standard);
        /// <summary>
        /// This is a conditional fetch: ifModifiedSinceUtc defaults to null and lastModifiedUtc
        /// comes back as out. featureType defaults to Standard and brand to Brand.Undefined.
        /// </summary>
        IMachiningFeatureNode GetFeatureTreeByFeatureType(IApplicationSettings applicationSettings, out DateTime? lastModifiedUtc, FeatureType featureType = FeatureType.Standard, Brand brand = Brand.Undefined, DateTime? ifModifiedSinceUtc = null);
        IToolSelectorRule GetRuleByName(string ruleName, IApplicationSettings applicationSettings, Units units);
        IList<IEntityIdNamePair> ListApplicationProperties(IApplicationSettings appSettings);
        IList<IMachiningFeaturePropertyGroup> ListNcMachinePropertyGroups(IApplicationSettings applicationSettings);
        Dictionary<string, List<IMachiningFeatureThreadingProperties>> LoadRelatedFeatureEnumProperties(IApplicationSettings applicationSettings, int propertyId, IEnumerable<string> enumKeys);
        /// <summary>
        /// Takes the script, a tool item id, the previous and original parameter maps and units;
        /// ruleName defaults to null.
        /// </summary>
        IList<IStringPair> ValidateFeatureParameterScript(string scriptCode, long toolItemId, Dictionary<string, string> prevfeatureParameterToValue, Dictionary<string, string> origfeatureParameterToValue, IApplicationSettings applicationSettings, Units units, string ruleName = null, OnResult<IList<IStringPair>> onResult = null);
    }
}
