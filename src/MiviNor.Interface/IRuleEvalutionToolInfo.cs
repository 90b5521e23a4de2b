/*
 * Read-only view of one rule-evaluation result tool. It gives identity and catalog data, the
 * underlying result tool item, cutting data such as speeds, feeds and depths of cut, length and
 * weight figures, adapter stiffness, torque and run-out values, and My Tools membership.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Pub;

namespace MiviNor.Interface
{
    public interface IRuleEvalutionToolInfo
    {
        long DetailsId { get; }
        string ToolName { get; }
        string CatalogNumber { get; }
        string Grade { get; }
        string OrderNumber { get; }
        /// <summary>
        /// Each numeric value is a nullable decimal or int, so callers must check for null before
        /// using it.
        /// </summary>
        decimal? CuttingDiameter { get; }
        decimal? FeedRate { get; }
        decimal? Ranking { get; }
        string BackEndDescription { get; }
        long ObjectId { get; }
        IRuleEvaluationResultToolItem ToolItem { get; }
        int? NumberOfFlute { get; }
        decimal? MaterialRemovalRate { get; }
        decimal? PowerAtTool { get; }
        decimal? TorqueAtTool { get; }
        decimal? ToolCuttingEdgeAngle { get; }
        string ConnectionType { get; }
        string ImageName { get; }
        decimal? SpindleSpeed { get; }
        decimal? FeedPerTooth { get; }
        /// <summary>
        /// Extra named properties keyed by string, each carrying its own caption, visibility and
        /// unit property.
        /// </summary>
        Dictionary<string, IResultItemProperty> Properties { get; }
        decimal? CuttingSpeed { get; }
        decimal? TurningSurfaceFinish { get; }
        decimal? FeedPerRevolution { get; }
        decimal? AxialDepthOfCut { get; }
        decimal? RadialWidthOfCut { get; }
        /// <summary>
        /// CuttingCondition and Application are plain enum values and, unlike the numeric data, are
        /// never null.
        /// </summary>
        CuttingCondition CuttingCondition { get; }
        FeedSpeedApplicationType Application { get; }
        /// <summary>
        /// IsInMyTools and MyToolsFilter together report how this tool relates to My Tools.
        /// </summary>
        bool IsInMyTools { get; }
        string MyToolsFilter { get; }
        decimal? PenetrationRate { get; }
        decimal? ItemLength { get; }
        decimal? GageLength { get; }
        decimal? ItemWeight { get; }
        decimal? TotalWeight { get; }
        decimal? AdapterFrontEndDynamicStiffness { get; }
        decimal? AdapterFrontEndStaticStiffness { get; }
        decimal? AdapterFrontEndTorque { get; }
        decimal? AdapterFrontEndRunOut { get; }
    }
}
