/*
 * One item of a result tool assembly, described by its property values and an image name.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.RuleEngine
{
    public interface IRuleEvaluationResultToolItem
    {
        List<IObjectPropertyValue> ObjectPropertyValues { get; set; }
        string ToolItemImageName { get; set; }
    }
}
