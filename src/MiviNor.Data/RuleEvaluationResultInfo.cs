/*
 * Holds the values shown for one evaluated tool. A subclass constructor calls
 * RetrieveToolInformation, which calls SetToolInformation. That method stores each property value
 * in Properties under its name, then copies the well-known ones into the typed properties through
 * Text, Number and EnumValue. Properties is both the display list and the lookup source, so the
 * typed properties reflect only what was stored when SetToolInformation ran. Unit is fixed at
 * construction and picks the unit text of every entry and the metric or imperial fallbacks for
 * length and weight.
 */
using System;
using System.Collections.Generic;
using MiviNor.Interface;

using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;

using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Interface.ApplicationData;

using System.Linq;
using System.Security;
using MiviNor.Common.Core;
using P = MiviNor.Enumerations.Constants.Constants.InvariantPropertyConstants;
using MiviNor.Data.DataHistory;

namespace MiviNor.Data
{
    /// <summary>
    /// Base for one evaluated tool; subclasses fill the properties through RetrieveToolInformation
    /// and the protected setters.
    /// </summary>
    public abstract class RuleEvaluationResultInfo : IRuleEvalutionToolInfo
    {
        /// <summary>
        /// The base constructor does not call this, so a subclass calls it from its own constructor
        /// once its fields are set; Properties and PropertyNames already exist by then.
        /// </summary>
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
        /// <summary>
        /// Keyed by property name, or by the property id as text when a value has no name; the
        /// default string comparer makes lookups by the invariant names case-sensitive.
        /// </summary>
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
        /// Stores each value under its property name (the first value of a name wins) and fills the
        /// typed properties from the values named by the invariant property names.
        /// </summary>
        protected void SetToolInformation(IEnumerable<IObjectPropertyValue> values, IList<long> myToolsObjectIds)
        {
            foreach (var value in values.DenullOpt())
            {
                var prop = value as IObjectPropertyValueExtended;
                // A plain IObjectPropertyValue carries no name, so its id as text becomes the key,
                // e.g. id 42 is stored under "42".
                var name = prop?.PropertyName ?? value.PropertyId.ToString();
                // Because existing keys are skipped, a second call on the same instance never
                // overwrites earlier values; only a direct SetPropertyInfo call updates them.
                if (!Properties.ContainsKey(name))
                {
                    // String beats number and number beats date: a value with StringValue "A" and
                    // NumericValue 5 is stored as "A", so Number on that name later gives null. A
                    // boxed null decimal is null, so the chain moves on to the next slot.
                    SetPropertyInfo(name, prop, true, (object)value.StringValue ?? (object)value.NumericValue ?? value.DateValue);
                }
            }

            // Only the fallback length and weight names depend on this; the unit-neutral
            // ItemLength and ItemWeight names are tried first.
            bool metric = Unit == Units.Metric;
            ToolName = Text(P.ToolName);
            CatalogNumber = Text(P.CatalogNumber);
            Grade = Text(P.Grade);
            OrderNumber = Text(P.OrderNumber);
            BackEndDescription = Text(P.BackEndDescription);
            ConnectionType = Text(P.ConnectionType);
            CuttingDiameter = Number(P.CuttingDiameter);
            // The stored decimal is cast, so 4.0 gives 4 and a fractional 3.7 is truncated to 3.
            NumberOfFlute = (int?)Number(P.NumberOfFlute);
            FeedRate = Number(Constants.PropertyConstants.FeedRate);
            PenetrationRate = Number(P.PenetrationRateDefault);
            // Tried under the invariant name first, then under the general property constant of
            // the same meaning.
            MaterialRemovalRate = Number(P.MaterialRemovalRate) ?? Number(Constants.PropertyConstants.MaterialRemovalRate);
            PowerAtTool = Number(P.PowerAtTool);
            TorqueAtTool = Number(P.TorqueAtTool);
            ToolCuttingEdgeAngle = Number(P.ToolCuttingEdgeAngle);
            SpindleSpeed = Number(P.SpindleSpeed);
            FeedPerTooth = Number(P.FeedPerTooth);
            CuttingSpeed = Number(P.CuttingSpeed);
            TurningSurfaceFinish = Number(P.TurningSurfaceFinish);
            FeedPerRevolution = Number(P.FeedPerRevolution);
            AxialDepthOfCut = Number(P.AxialDepthOfCut);
            RadialWidthOfCut = Number(P.RadialWidthOfCut);
            CuttingCondition = EnumValue<CuttingCondition>(P.CuttingCondition);
            Application = EnumValue<FeedSpeedApplicationType>(P.Application);
            ItemLength = Number(P.ItemLength) ?? Number(metric ? P.ItemLength_M : P.ItemLength_I);
            ItemWeight = Number(P.ItemWeight) ?? Number(metric ? P.ItemWeight_M : P.ItemWeight_I);
            GageLength = Number(P.GageLength);
            TotalWeight = Number(P.TotalWeight);
            AdapterFrontEndDynamicStiffness = Number(P.AdapterFrontEndDynamicStiffness);
            AdapterFrontEndStaticStiffness = Number(P.AdapterFrontEndStaticStiffness);
            AdapterFrontEndTorque = Number(P.AdapterFrontEndTorque);
            AdapterFrontEndRunOut = Number(P.AdapterFrontEndRunOut);
            // ObjectId must already be set, which is why both subclasses assign it before calling
            // this; a null list means not in my tools.
            IsInMyTools = myToolsObjectIds != null && myToolsObjectIds.Contains(ObjectId);
            MyToolsFilter = IsInMyTools ? Constants.MyToolsInternalFilterValue : string.Empty;
        }

        /// <summary>
        /// Any stored value becomes text, so a decimal 12.5 is formatted with the current culture;
        /// a missing name or null value gives null.
        /// </summary>
        protected string Text(string name) => Properties.TryGetValue(name, out var prop) ? prop.Value?.ToString() : null;

        /// <summary>
        /// Only a boxed decimal counts: a number stored as text, e.g. "12.5", gives null here and
        /// is not parsed.
        /// </summary>
        private decimal? Number(string name) => Properties.TryGetValue(name, out var prop) && prop.Value is decimal number ? number : (decimal?)null;

        /// <summary>
        /// Parsed ignoring case, so stored text "roughing" matches a member named Roughing; null
        /// text or no match gives default(T), the zero-valued member.
        /// </summary>
        protected T EnumValue<T>(string name) where T : struct => Enum.TryParse(Text(name), true, out T value) ? value : default(T);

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
