using System.Collections.Generic;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Pub;

namespace MiviNor.Interface
{
    /// <summary>
    /// Assembly in a rule evaluation result, with its tool items, miscellaneous items and selection
    /// state.
    /// </summary>
    public interface IRuleEvaluationResultToolAssemblyExt : IRuleEvalutionToolInfo
    {
        /// <summary>
        /// Gets the result tool items.
        /// </summary>
        /// <value>
        /// The result tool items.
        /// </value>
        List<IRuleEvaluationResultToolItemExt> ResultToolItems { get; }

        IRuleEvaluationResultToolAssembly Assembly { get; }

        bool IsSelected { get; set; }
        /// <summary>
        /// Position of the assembly within the result list; Group is null when no product group
        /// applies.
        /// </summary>
        int ItemIndex { get;  }
        ProductGroup? Group { get; }
        List<IRuleEvaluationResultMiscItem> MiscItems { get;}
    }
}
