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
    /// One tool item of a rule evaluation result. Its object id is that of its first property
    /// value, and its values are read from its property values.
    /// </summary>
    public class RuleEvaluationResultToolItemExt : RuleEvaluationResultInfo, IRuleEvaluationResultToolItemExt
    {
        private readonly IList<long> _myToolsObjectIds;

        public ProductSubGroup ProductSubGroup { get; private set; }

        public RuleEvaluationResultToolItemExt(IRuleEvaluationResultToolItem toolItem, Units unit, IList<long> myToolsObjectIds)
            : base(unit)
        {
            ToolItem = toolItem;
            _myToolsObjectIds = myToolsObjectIds;
            RetrieveToolInformation();
        }

        protected override void RetrieveToolInformation()
        {
            ObjectId = ToolItem.ObjectPropertyValues.DenullOpt().FirstOrDefault()?.ObjectId ?? 0;
            ImageName = ToolItem.ToolItemImageName;
            SetToolInformation(ToolItem.ObjectPropertyValues, _myToolsObjectIds);
            ProductSubGroup = EnumValue<ProductSubGroup>(nameof(ProductSubGroup));
        }
    }
}
