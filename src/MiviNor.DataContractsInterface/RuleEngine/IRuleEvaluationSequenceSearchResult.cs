/*
 * Pairs the rule sequences found by a search with custom tool feature and sequence ids, the custom
 * tool type and its configuration parameters as string pairs.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContractsInterface.RuleEngine
{
    public interface IRuleEvaluationSequenceSearchResult
    {
        IEnumerable<IToolSelectorSequence> RuleSequences { get; set; }
        int CustomToolFeatureId { get; set; }
        int CustomToolSequenceId { get; set; }
        UserCustomToolType CustomToolType { get; set; }
        IEnumerable<IStringPair> CustomToolConfigParameterValues { get; set; }
    }
}
