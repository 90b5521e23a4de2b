/*
 * Builds one row of ranked results from an assembly returned by rule evaluation. The constructor
 * stores its inputs and then runs RetrieveToolInformation. That method wraps each non-misc item as
 * a tool item result and takes the row's identity and image from the first of them. It then feeds
 * the ranking values, followed by that item's values, into the shared property store.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// One ranked assembly of a rule evaluation result. Misc items (shims) are kept apart from the
    /// tool items. The assembly row takes its ranking values, then the values of its first tool
    /// item, which also gives its object id, image and tool item.
    /// </summary>
    public class RuleEvaluationResultToolAssemblyExt : RuleEvaluationResultInfo, IRuleEvaluationResultToolAssemblyExt
    {
        private readonly IList<long> _myToolsObjectIds;

        public List<IRuleEvaluationResultToolItemExt> ResultToolItems { get; private set; }
        public IRuleEvaluationResultToolAssembly Assembly { get; }
        public bool IsSelected { get; set; }
        public int ItemIndex { get; }
        public ProductGroup? Group { get; }
        public List<IRuleEvaluationResultMiscItem> MiscItems { get; private set; }

        public RuleEvaluationResultToolAssemblyExt(IRuleEvaluationResultToolAssembly assembly, Units unit, int itemIndex, IList<long> myToolsObjectIds)
            : base(unit)
        {
            Assembly = assembly;
            ItemIndex = itemIndex;
            // Undefined becomes null; any other group is kept as given.
            Group = assembly.ResultProductGroup == ProductGroup.Undefined ? (ProductGroup?)null : assembly.ResultProductGroup;
            _myToolsObjectIds = myToolsObjectIds;
            // Runs last so Assembly, ItemIndex and _myToolsObjectIds are set before the items are
            // built.
            RetrieveToolInformation();
        }

        protected override void RetrieveToolInformation()
        {
            var items = Assembly.ResultToolItems.DenullOpt().ToList();
            // Misc items go only into MiscItems and are never wrapped as tool item results.
            MiscItems = items.OfType<IRuleEvaluationResultMiscItem>().ToList();
            ResultToolItems = items.Where(item => !(item is IRuleEvaluationResultMiscItem))
                .Select(item => (IRuleEvaluationResultToolItemExt)new RuleEvaluationResultToolItemExt(item, Unit, _myToolsObjectIds)).ToList();

            var firstItem = ResultToolItems.FirstOrDefault();
            ToolItem = firstItem?.ToolItem;
            // With no tool items the row gets ObjectId 0, no image and no tool item, and only
            // ranking values fill it.
            ObjectId = firstItem?.ObjectId ?? 0;
            ImageName = firstItem?.ImageName;
            Ranking = Assembly.ResultRankingInformation?.RankingScore;
            // Ranking values come first, so a name present in both keeps the calculated value,
            // e.g. a calculated CuttingSpeed wins over the catalog one.
            SetToolInformation((Assembly.ResultRankingInformation?.CalculatedPropertyValues).DenullOpt()
                .Concat((ToolItem?.ObjectPropertyValues).DenullOpt()), _myToolsObjectIds);
        }
    }
}
