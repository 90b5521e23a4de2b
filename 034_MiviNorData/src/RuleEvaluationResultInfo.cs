using System;
using System.Collections.Generic;
using MiviNor.Interface;

using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;

using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Interface.ApplicationData;

using System.Security;
using MiviNor.Data.DataHistory;

namespace MiviNor.Data
{
    /// <summary>
    /// Base for one evaluated tool; subclasses fill the properties through RetrieveToolInformation
    /// and the protected setters.
    /// </summary>
    public abstract class RuleEvaluationResultInfo : IRuleEvalutionToolInfo
    {
        protected abstract void RetrieveToolInformation();

        #region Properties
        public long DetailsId { get; protected set; }
        public long ObjectId { get; protected set; }
        public IRuleEvaluationResultToolItem ToolItem { get; protected set; }
        public int? NumberOfFlute { get; protected set; }
        public decimal? MaterialRemovalRate { get; protected set; }
        public decimal? PowerAtTool { get; protected set; }
        public decimal? TorqueAtTool { get; protected set; }
        public decimal? ToolCuttingEdgeAngle { get; protected set; }
        public string ConnectionType { get; protected set; }
        public string ImageName { get; protected set; }
        public decimal? SpindleSpeed { get; protected set; }
        public decimal? FeedPerTooth { get; protected set; }
        public decimal? CuttingSpeed { get; protected set; }
        public decimal? TurningSurfaceFinish { get; protected set; }
        public decimal? FeedPerRevolution { get; protected set; }
        public decimal? AxialDepthOfCut { get; protected set; }
        public decimal? RadialWidthOfCut { get; protected set; }
        public CuttingCondition CuttingCondition { get; protected set; }
        public FeedSpeedApplicationType Application { get; protected set; }
        public string ToolName { get; protected set; }
        public string CatalogNumber { get; protected set; }
        public decimal? ItemLength { get; protected set; }
        public decimal? ItemWeight { get; protected set; }
        public decimal? TotalWeight { get; protected set; }
        public decimal? GageLength { get; protected set; }

        public decimal? AdapterFrontEndDynamicStiffness { get; protected set; }
        public decimal? AdapterFrontEndStaticStiffness { get; protected set; }
        public decimal? AdapterFrontEndTorque { get; protected set; }
        public decimal? AdapterFrontEndRunOut { get; protected set; }
        public string Grade { get; protected set; }
        public string OrderNumber { get; protected set; }
    public decimal? CuttingDiameter { get; protected set; }
        protected Units Unit { get; set; }
        public decimal? FeedRate { get; protected set; }
        public decimal? PenetrationRate { get; protected set; }
        public decimal? Ranking { get; protected set; }
        public string BackEndDescription { get; protected set; }
        public Dictionary<String, IResultItemProperty> Properties { get; protected set; }
        public Dictionary<String, String> PropertyNames { get; protected set; }
        public bool IsInMyTools { get; protected set; }
        public string MyToolsFilter { get; protected set; }
        #endregion
        /// <summary>
        /// Unit is kept so each property's unit text is extracted for the same measurement system
        /// the result was built in.
        /// </summary>
        protected RuleEvaluationResultInfo(Units unit)
        {
            Unit = unit;
            Properties = new Dictionary<String, IResultItemProperty>();
            PropertyNames = new Dictionary<string, string>();
        }
        /// <summary>
        /// Updates an existing entry in place rather than replacing it, so holders of the
        /// IResultItemProperty see the new caption, value and unit.
        /// </summary>
        protected void SetPropertyInfo(string propertyName, IObjectPropertyValueExtended prop, bool isVisible, object value)
        {
            if (Properties.ContainsKey(propertyName))
            {
                var itemProp = Properties[propertyName];
                // With no property metadata the key itself becomes the caption and the unit is
                // empty.
                itemProp.Caption = prop != null ? prop.Caption : propertyName;
                itemProp.Value = value;
                itemProp.IsVisible = isVisible;
                itemProp.UnitProperty = prop != null ? prop.ExtractPropertyUnit(Unit) : string.Empty;
            }
            else
            {
                Properties.Add(propertyName, CreateResultItem(propertyName, prop, isVisible, value));
            }
        }

        /// <summary>
        /// Same null rule as SetPropertyInfo: a missing prop gives the name as caption and an empty
        /// unit.
        /// </summary>
        private IResultItemProperty CreateResultItem(string propertyName, IObjectPropertyValueExtended prop, bool isVisible, object value)
        {
            var unit = prop != null ? prop.ExtractPropertyUnit(Unit) : string.Empty;
            return new ResultItemProperty(prop != null ? prop.Caption : propertyName, propertyName, isVisible, value, unit);
        }
    }
}
