/*
 * Wraps machining feature property contracts in settable extended objects and reads their chosen
 * values back as text. The helper extensions pick a wrapper by the property's runtime interface.
 * Enum and dependent-enum properties become multi-value properties with a list of items. Numeric
 * properties become numeric wrappers that copy tolerance, range and default, and they can take
 * field units from a typed property. ExtractPropertyValue turns a numeric default or the selected
 * enum keys into a string, and the searchable subclass checks and converts free text for a few
 * property ids.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// One selectable choice of an enum property. The display text is always the caption.
    /// </summary>
    public class MachiningFeatureEnumItem : IMachiningFeatureEnumItem
    {
      /// <summary>
      /// Key is what ExtractPropertyValue writes out: single-select calls ToString on it, and
      /// multi-select joins the keys of selected items.
      /// </summary>
      public object Key { get; private set; }
      public string Caption { get; private set; }
      public string DisplayText => Caption;
      /// <summary>
      /// In multi-select mode this flag is the only thing ExtractPropertyValue reads; nothing in
      /// these classes sets it.
      /// </summary>
      public bool IsSelected { get; set; }
      public int ImageId { get; }

      /// <summary>
      /// imageId defaults to 0 when left out, as for the items built from dependent enum values,
      /// where key and caption are the same string.
      /// </summary>
      public MachiningFeatureEnumItem(object key, string caption, int imageId = 0)
        {
            Key = key;
            Caption = caption;
            ImageId = imageId;
        }
    }

	/// <summary>
	/// Property whose choices are materials. No units or tooltip are passed to the base.
	/// </summary>
	public class MachiningFeatureMaterialProperty : MachiningFeaturePropertyExt, IMachiningFeatureMaterialProperty
    {
        public bool IsForRankingProperties { get; private set; }

        public IList<IMaterialInfo> Values { get; set; }
        /// <summary>
        /// The constructor never sets this, so it starts null even when Values has entries, unlike
        /// the multi-value class, which preselects its first item.
        /// </summary>
        public IMaterialInfo SelectedMaterialInfo { get; set; }

        /// <summary>
        /// Besides units and tooltip, the base also gets a null display image id and false for
        /// mandatory, whatever the source holds.
        /// </summary>
        public MachiningFeatureMaterialProperty(string symbol, string caption, int propertyId, int imageId,
            string shortDescription, IList<IMaterialInfo> values, bool isForRankingProperties = false)
            : base(propertyId, shortDescription, caption, null, imageId, symbol, null, false)
        {
            Values = values;
            IsForRankingProperties = isForRankingProperties;
        }
    }

    /// <summary>
    /// Holds a list of choices. Single-select mode reads the chosen item from Value, and
    /// multi-select mode reads the IsSelected flag of each item.
    /// </summary>
    public class MachiningFeatureMultiValuePropertyExt : MachiningFeaturePropertyExt, IMachiningFeatureMultiValuePropertyExt
    {
        public bool IsSymbolVisible { get; }
        public bool IsSearcheable { get; }
        public IList<IMachiningFeatureEnumItem> Values { get; private set; }
        public IMachiningFeatureEnumItem Value { get; set; }
        /// <summary>
        /// No constructor here sets FieldUnits, so it stays null until a caller assigns it.
        /// </summary>
        public string FieldUnits { get; set; }
        public bool SupportsMultiSelect { get; set; }

        /// <summary>
        /// Symbol visibility and searchability are not carried over, so both stay false, and the
        /// tooltip reaches the base as null.
        /// </summary>
        public MachiningFeatureMultiValuePropertyExt(IMachiningFeatureEnumValueProperty property) :
            this(property.DisplaySymbol,
                property.Caption,
                property.PropertyId,
                property.PropertyImageId,
                property.ShortDescription,
                property.ValidEnumValue.ToFeatureEnumItems(),
                property.SupportsMultiSelect,
                property.DisplayImageId,
                property.IsMandatory
            )
        {

        }

        public MachiningFeatureMultiValuePropertyExt(string symbol, string caption, int propertyId, int imageId, string shortDescription,
            IList<IMachiningFeatureEnumItem> values, bool supportsMultiSelect, int? displayImageId,
            bool isMandatory, bool isSymbolVisible = false, bool isSearcheable = false)
            : base(propertyId, shortDescription, caption, null, imageId, symbol, displayImageId, isMandatory)
        {
            Values = values;
            SupportsMultiSelect = supportsMultiSelect;
            // With a non-empty list the first item is preselected. With a null or empty list Value
            // stays null.
            if (values != null && values.Any())
            {
                Value = values.First();
            }

            IsSymbolVisible = isSymbolVisible;
            IsSearcheable = isSearcheable;
        }
    }

    /// <summary>
    /// The source's tolerance and range are copied into new objects, so editing them here leaves
    /// the source's own objects untouched.
    /// </summary>
    public class MachiningFeatureNumericPropertyExt : MachiningFeaturePropertyExt, IMachiningFeatureNumericPropertyExt
    {
        public string FieldUnits { get; set; }
        public IMachiningNumericTolerance Tolerance { get; set; }
        public IMachiningNumericRange ValidRange { get; set; }
        public IMachiningNumericDefaultValue DefaultValue { get; set; }
        public bool IsIntegerOnly { get; set; }
        /// <summary>
        /// No constructor here fills UnitLabels, so it is null unless a caller sets it.
        /// </summary>
        public IDictionary<Enumerations.Constants.Units, string> UnitLabels { get; set; }

        public MachiningFeatureNumericPropertyExt(IMachiningFeatureNumericProperty machiningFeatureNumericProperty) :
            base(machiningFeatureNumericProperty.PropertyId,
                machiningFeatureNumericProperty.ShortDescription, 
                machiningFeatureNumericProperty.Caption, 
                machiningFeatureNumericProperty.ToolTips, 
                machiningFeatureNumericProperty.PropertyImageId, 
                machiningFeatureNumericProperty.DisplaySymbol, 
                machiningFeatureNumericProperty.DisplayImageId,
                machiningFeatureNumericProperty.IsMandatory)
        {
            // This check runs only after the base call has already read the argument, so a null
            // argument fails there with a NullReferenceException instead.
            if (machiningFeatureNumericProperty == null) throw new ArgumentNullException("machiningFeatureNumericProperty");

            // A null source tolerance gives a tolerance whose four fields are all null, because
            // that constructor returns early.
            Tolerance = new MachiningNumericToleranceExt(machiningFeatureNumericProperty.Tolerance);
            // The range constructor reads the source fields without a null check, so a null
            // ValidRange throws here.
            ValidRange = new MachiningNumericRangeExt(machiningFeatureNumericProperty.ValidRange);
            // A missing DefaultValue leaves the wrapped Value empty.
            DefaultValue = new MachiningNumericDefaultValue { Value = machiningFeatureNumericProperty.DefaultValue?.Value };
            IsIntegerOnly = machiningFeatureNumericProperty.IsIntegerOnly;
        }

        /// <summary>
        /// The cast only changes which overload is picked, and FieldUnits is copied after the
        /// shared setup.
        /// </summary>
        public MachiningFeatureNumericPropertyExt(IMachiningFeatureNumericPropertyExt machiningFeatureNumericProperty) : this((IMachiningFeatureNumericProperty)machiningFeatureNumericProperty)
        {
            // Only FieldUnits is taken from the extended source; UnitLabels stays null.
            FieldUnits = machiningFeatureNumericProperty.FieldUnits;
        }

        /// <summary>
        /// Leaves Tolerance, ValidRange and DefaultValue null and every base field at its default,
        /// so callers must fill them before use.
        /// </summary>
        public MachiningFeatureNumericPropertyExt()
        {
        }
    }

    /// <summary>
    /// Base for all extended properties: it only stores the shared descriptive fields, and each of
    /// them can be set after construction.
    /// </summary>
    public class MachiningFeaturePropertyExt : IMachiningFeatureProperty
    {
        public int PropertyId { get; set; }
        public string ShortDescription { get; set; }
        public string Caption { get; set; }
        public string ToolTips { get; set; }
        public int PropertyImageId { get; set; }
        public string DisplaySymbol { get; set; }
        public int? DisplayImageId { get; set; }
        public bool IsMandatory { get; set; }

        public MachiningFeaturePropertyExt()
        {
        }
        public MachiningFeaturePropertyExt(int propertyId, string shortDescription, string caption, string toolTips, int propertyImageId, string displaySymbol, int? displayImageId, bool isMandatory)
        {
            PropertyId = propertyId;
            ShortDescription = shortDescription;
            Caption = caption;
            ToolTips = toolTips;
            PropertyImageId = propertyImageId;
            DisplaySymbol = displaySymbol;
            DisplayImageId = displayImageId;
            IsMandatory = isMandatory;
        }
    }

    /// <summary>
    /// Adds free-text entry to a multi-value property. DisplayTextValue holds the typed text, and
    /// TextValue gives the value sent on.
    /// </summary>
    public class MachiningFeatureSearcheableMultiValuePropertyExt : MachiningFeatureMultiValuePropertyExt, IMachiningFeatureSearcheableMultiValuePropertyExt
    {

        public string DisplayTextValue { get; set; }
        /// <summary>
        /// Recomputed on every read from DisplayTextValue; nothing is cached.
        /// </summary>
        public string TextValue => ConvertDisplayValueToActualValue();


        public MachiningFeatureSearcheableMultiValuePropertyExt(string symbol, string caption, int propertyId, int imageId, string shortDescription,
          IList<IMachiningFeatureEnumItem> values, bool supportsMultiSelect, int? displayImageId,
          bool isMandatory, bool isSymbolVisible = false, bool isSearcheable = false) :
          base(symbol, caption, propertyId, imageId, shortDescription, values, supportsMultiSelect, displayImageId, isMandatory, isSymbolVisible, isSearcheable)
        { }

        /// <summary>
        /// Example for one of the listed ids: "3/4" matches the regex and parses to 0.75 with 3
        /// &lt; 4, so it is valid. "5/4" matches but TryParse returns false. For any other id,
        /// "abc" is valid.
        /// </summary>
        public bool IsDisplayTextValueValid()
        {
            if (DisplayTextValue.IsNullOrEmptyOrWhiteSpace()) return false;

            // Only these property ids must parse as numbers or fractions. Every other property
            // accepts any non-blank text.
            if (PropertyId == 13942 || PropertyId == 13946 || PropertyId == 14729 || PropertyId == 14727)
            {
                // Accepts "3/4", "12", ".5", "1.25" and "17-3/64", where the dash joins a whole
                // part to a fraction.
                var fractionalValueRegularExpression = new Regex(@"^((\d+\/\d+)|(\d*(?:\.?\d+|\-\d+\/\d+)))$");//Regex of fractional value

                // The regex runs first, so TryParse only sees text of an accepted shape; the
                // converted value itself is thrown away.
                if (fractionalValueRegularExpression.IsMatch(DisplayTextValue) && TryParse(out decimal convertedDecimalValue))
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fraction parts are parsed with the current culture and plain decimals with the invariant
        /// culture, and text the regex has not checked can throw here.
        /// </summary>
        private bool TryParse(out decimal converteDecimalValue)
        {
            if (DisplayTextValue.Contains("-"))//Fractional value eg - "17-3/64"
            {
                var textFractionalSplitedArray = DisplayTextValue.Split('-');
                // Text with two or more dashes splits into three or more parts, skips this branch
                // and reaches the final invariant parse.
                if (textFractionalSplitedArray.Length == 2 && textFractionalSplitedArray[1].Contains("/"))
                {
                    // A whole part too large for int also fails here and returns false.
                    if (!int.TryParse(textFractionalSplitedArray[0], out int textSplitedLeftValue))
                    {
                        converteDecimalValue = 0;
                        return false;
                    }

                    // Only the first two pieces around the slash are read.
                    var textFractionalSplitedRightArray = textFractionalSplitedArray[1].Split('/');

                    decimal numerator = decimal.Parse(textFractionalSplitedRightArray[0]);
                    decimal denominator = decimal.Parse(textFractionalSplitedRightArray[1]);
                    if (denominator == 0)
                    {
                        converteDecimalValue = 0;
                        return false;
                    }
                    // Example: "17-3/64" gives 3/64 = 0.046875, rounded to 0.047, so the result is
                    // 17.047.
                    decimal result = Math.Round(numerator / denominator, 3);

                    converteDecimalValue = textSplitedLeftValue + result;
                    // The value is still filled in, but a fraction of 1 or more counts as invalid:
                    // "1-5/4" fails.
                    return numerator < denominator;
                }
            }
            else if (DisplayTextValue.Contains("/"))
            {
                // Example: "3/4" gives 0.75 and true; "1/3" gives 0.333 after rounding.
                var textFractionalSplitedArray = DisplayTextValue.Split('/');

                decimal numerator = decimal.Parse(textFractionalSplitedArray[0]);
                decimal denominator = decimal.Parse(textFractionalSplitedArray[1]);
                if (denominator == 0)
                {
                    converteDecimalValue = 0;
                    return false;
                }
                // Rounding to three places matches the mixed-number branch, so "3/64" gives 0.047
                // here as well.
                converteDecimalValue = Math.Round(numerator / denominator, 3);
                return numerator < denominator;
            }
            // Reached also for a dash without a slash, where decimal.Parse throws on text such as
            // "1-2".
            converteDecimalValue = decimal.Parse(DisplayTextValue, CultureInfo.InvariantCulture);
            return true;
        }
        /// <summary>
        /// Example for 13942: "17-3/64" becomes "17.047". For 14729, the same text is returned
        /// unchanged because that id is only validated and never converted.
        /// </summary>
        private string ConvertDisplayValueToActualValue()
        {
            if (DisplayTextValue.IsNullOrEmptyOrWhiteSpace()) return string.Empty;

            // Only these two ids are converted to decimal text, and it uses an invariant culture
            // so the dot survives any locale.
            if (PropertyId == 13942 || PropertyId == 13946)
            {
                // If TryParse returns false, as for "5/4", the original text is returned rather
                // than the rounded number. Text that decimal.Parse rejects throws out of TextValue
                // instead.
                if (TryParse(out decimal convertedDecimalValue))
                {
                    return convertedDecimalValue.ToString(CultureInfo.InvariantCulture);
                }
            }
            return DisplayTextValue;
        }
    }

    /// <summary>
    /// Carries only the shared base fields; no value or units are kept for strings.
    /// </summary>
    public class MachiningFeatureStringPropertyExt : MachiningFeaturePropertyExt, IMachiningFeatureStringProperty
    {
        public MachiningFeatureStringPropertyExt(IMachiningFeatureStringProperty property) :
            base(property.PropertyId,
                property.ShortDescription,
                property.Caption,
                property.ToolTips,
                property.PropertyImageId,
                property.DisplaySymbol,
                property.DisplayImageId,
                property.IsMandatory)
        {
        }

    }

    /// <summary>
    /// Copies the four fields from the source. A null source throws when its first field is read,
    /// because there is no guard.
    /// </summary>
    public class MachiningNumericRangeExt : IMachiningNumericRange
    {
        public decimal? LowRangeLimit { get; set; }
        public decimal? HighRangeLimit { get; set; }
        public bool? IsLowRangeInclusive { get; set; }
        public bool? IsHighRangeInclusive { get; set; }

        public MachiningNumericRangeExt(IMachiningNumericRange range)
        {
            LowRangeLimit = range.LowRangeLimit;
            HighRangeLimit = range.HighRangeLimit;
            IsLowRangeInclusive = range.IsLowRangeInclusive;
            IsHighRangeInclusive = range.IsHighRangeInclusive;
        }
    }

    public class MachiningNumericToleranceExt : IMachiningNumericTolerance
    {
        public decimal? LowTolerance { get; set; }
        public decimal? HighTolerance { get; set; }
        public bool? IsLowToleranceInclusive { get; set; }
        public bool? IsHighToleranceInclusive { get; set; }

        public MachiningNumericToleranceExt(IMachiningNumericTolerance tolerance)
        {
            // With a null source all four fields stay null, which the numeric wrapper depends on
            // when the contract has no tolerance.
            if (tolerance == null) return;
            LowTolerance = tolerance.LowTolerance;
            HighTolerance = tolerance.HighTolerance;
            IsLowToleranceInclusive = tolerance.IsLowToleranceInclusive;
            IsHighToleranceInclusive = tolerance.IsHighToleranceInclusive;
        }
    }

    /// <summary>
    /// Extension helpers that pick a wrapper for a contract property and read a wrapped property's
    /// value back as text.
    /// </summary>
    public static class MachininingFeatureDataHelper
    {
        /// <summary>
        /// Example: a default of 2.5m gives "2.5", and the invariant culture keeps the dot in every
        /// locale. The decimal's scale carries into the text, so 2.50m gives "2.50".
        /// </summary>
        public static string ExtractPropertyValue(this IMachiningFeatureNumericProperty property)
        {
            // With no default value the fallback is the text "0.0".
            return property.DefaultValue?.Value != null
                ? property.DefaultValue.Value.Value.ToString(CultureInfo.InvariantCulture)
                : "0.0";
        }

        /// <summary>
        /// Example: items with keys 1 and 3 selected give "1:3". With none selected the result is
        /// an empty string.
        /// </summary>
        public static string ExtractPropertyValue(this IMachiningFeatureMultiValuePropertyExt property)
        {
            // Multi-select keys are joined by ':'. Single-select needs Value to be set, which an
            // empty Values list never does.
            return property.SupportsMultiSelect ?
                string.Join(':'.ToString(), property.Values.Where(p => p.IsSelected).Select(p => p.Key).ToList()) :
                property.Value.Key.ToString();
        }

        /// <summary>
        /// The enum-value check comes first, so an object that implements both enum interfaces
        /// becomes an enum-value wrapper.
        /// </summary>
        public static IMachiningFeatureProperty ToExtendedProperty(this IMachiningFeatureProperty property)
        {
            var enumValProperty = property as IMachiningFeatureEnumValueProperty;
            if (enumValProperty != null)
            {
                return new MachiningFeatureMultiValuePropertyExt(property as IMachiningFeatureEnumValueProperty);
            }

            var dependentEnumValProperty = property as IMachiningFeatureDependentEnumValueProperty;
            if (dependentEnumValProperty != null)
            {
                // Valid values from every dependent mapping are flattened into one list, with each
                // string as both key and caption. A string that appears in more than one mapping
                // gives more than one item. The result is single-select, and its first item is
                // preselected by the constructor.
                return new MachiningFeatureMultiValuePropertyExt(property.DisplaySymbol, property.Caption,
                    property.PropertyId,
                    property.PropertyImageId,
                    property.ShortDescription,
                    dependentEnumValProperty.DependentValueToEnumValues.SelectMany(p => p.Value.ValidEnumValues).Select<string, IMachiningFeatureEnumItem>(p => new MachiningFeatureEnumItem(p, p)).ToList(),
                    false,
                    property.DisplayImageId,
                    property.IsMandatory);
            }

            // Properties of any other kind are returned unchanged.
            return property;
        }

        /// <summary>
        /// Example: a numeric property with typedProp holding some units comes back as a numeric
        /// wrapper with those units. A string property comes back as the same object.
        /// </summary>
        public static IMachiningFeatureProperty ToPropertyWithUnit(this IMachiningFeatureProperty property, ITypedProperty typedProp)
        {
            var numericProperty = property as IMachiningFeatureNumericProperty;
            // Non-numeric properties are returned unchanged. A numeric one is always wrapped, even
            // when typedProp is null.
            if (numericProperty == null) return property;

            // The cast makes the base-contract constructor run even when the input is already a
            // numeric wrapper, so its earlier FieldUnits and UnitLabels are not copied.
            var extendedProperty = new MachiningFeatureNumericPropertyExt(property as IMachiningFeatureNumericProperty);
            if (typedProp != null)
            {
                extendedProperty.FieldUnits = typedProp.FieldUnits;
            }

            return extendedProperty;
        }
    }
}
