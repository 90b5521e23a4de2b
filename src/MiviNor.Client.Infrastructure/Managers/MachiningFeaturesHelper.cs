/*
 * Turns grouped machining-feature property view models into flat parameter maps, keyed either by
 * display symbol (ExtractAllPropertyValues) or by numeric property id
 * (ExtractRankingPropertyValues). Both first pass the groups through GetFlattenedPropertiesList,
 * which expands enum-valued properties into themselves plus their child properties, then branch on
 * the interface each property implements. The same static class also reads name/value settings
 * from XML, wraps data-contract groups in view models, clones properties, and joins
 * rule-evaluation errors into newline-separated text. Parameter text that may contain commas is
 * escaped to '^' with ToSafeParameterString and restored with FromSafeParameterString.
 */
using MiviNor.Mobile.CommonPCL;
using Newtonsoft.Json;
using System.Linq;
using MiviNor.Client.Infrastructure.Managers;
using System.Xml.Linq;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using System.Collections.Generic;
using MiviNor.Enumerations;
using System;
using MiviNor.Enumerations.Constants;
using MiviNor.DataContractsInterface;
using MiviNor.Common.RuleEngineCommonInfrastructure;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Data;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Managers
{
    public static class MachiningFeaturesHelper
    {
        /// <summary>
        /// Reads name/value pairs from the child elements of a FeatureParameters root, using each
        /// child's Name attribute as key and its text as value; XDocument.Load throws if the file
        /// cannot be read or parsed. Example: two children both named "D" holding 10 and 12 yield
        /// {"D": "10"}.
        /// </summary>
        public static Dictionary<string, string> LoadFeatureSettings(string filename)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            XDocument xml = XDocument.Load(filename);
            if (xml.Root != null)
            {
                // XDocument.Elements() yields only the root element, so this loop runs at most
                // once and the result stays empty unless the root itself is named
                // FeatureParameters.
                foreach (var elem in xml.Elements())
                {
                    if (elem.Name == "FeatureParameters")
                    {
                        foreach (var featurePair in elem.Elements())
                        {
                            var nameAttribute = featurePair.Attribute("Name");
                            // Children without a Name attribute are skipped silently.
                            if (nameAttribute != null)
                            {
                                string name = nameAttribute.Value;
                                // First occurrence of a name wins; later duplicates are ignored
                                // rather than overwriting or throwing.
                                if (!d.ContainsKey(name))
                                {
                                    d.Add(name, featurePair.Value);
                                }
                            }
                        }
                    }
                }
            }

            return d;
        }

        /// <summary>
        /// Depth-first expansion of an enum property: the property itself comes first, then each
        /// available child in order, with nested enum children expanded recursively in place.
        /// Children that are neither numeric, enum nor searchable multi-value are dropped from the
        /// result.
        /// </summary>
        public static IList<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> GetEnumProperties(MachiningFeatureEnumValuePropertyViewModel property)
        {
            List<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> list = new List<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>>();

            list.Add(property);
            foreach (var availableProp in property.AvailableProperties)
            {
                if (availableProp is MachiningFeatureNumericPropertyViewModel)
                {
                    list.Add(availableProp);
                }
                else if (availableProp is MachiningFeatureEnumValuePropertyViewModel)
                {
                    var enumProps = GetEnumProperties(availableProp as MachiningFeatureEnumValuePropertyViewModel);

                    if (enumProps.Any())
                    {
                        list.AddRange(enumProps);
                    }
                }
                else if (availableProp is MachiningFeatureSearcheableMultiValuePropertyViewModel)
                {
                    list.Add(availableProp);
                }
            }

            return list;
        }
        /// <summary>
        /// Concatenates the properties of all groups in group order, replacing each enum property
        /// with its expansion and passing every other property through unchanged whatever its type.
        /// The same property can therefore appear more than once, which both extract methods handle
        /// with their key checks.
        /// </summary>
        public static IEnumerable<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> GetFlattenedPropertiesList(IEnumerable<MachiningFeatureGroupOfPropertiesViewModel> groups)
        {
            List<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> list = new List<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>>();

            foreach (var prop in groups.SelectMany(group => group.FeatureProperties))
            {
                if (prop is MachiningFeatureEnumValuePropertyViewModel)
                {
                    var enumProp = prop as MachiningFeatureEnumValuePropertyViewModel;
                    var enumValueProps = GetEnumProperties(enumProp);

                    if (enumValueProps.Any())
                    {
                        list.AddRange(enumValueProps);
                    }
                }
                else
                {
                    list.Add(prop);
                }
            }

            return list;
        }
        /// <summary>
        /// Escapes commas so a value can sit inside a comma-separated parameter string;
        /// FromSafeParameterString restores it only if the text held no '^' to begin with.
        /// </summary>
        public static string ToSafeParameterString(this string original)
        {
           return original.Replace(",", "^");
        }

        public static string FromSafeParameterString(this string original)
        {
            return original.Replace("^", ",");
        }

        /// <summary>
        /// Builds the display-symbol to value map, then applies tolerance limits in a second pass.
        /// Null or empty groups give an empty map; any flattened property whose type matches no
        /// branch throws NotSupportedException.
        /// </summary>
        public static Dictionary<string, string> ExtractAllPropertyValues(IEnumerable<MachiningFeatureGroupOfPropertiesViewModel> groups, bool resetInactiveParameters = true)
        {
            if (groups == null || !groups.Any())
            {
                return new Dictionary<string, string>();
            }

            var properties = GetFlattenedPropertiesList(groups);
            Dictionary<string, string> values = new Dictionary<string, string>();

            foreach (var prop in properties)
            {
                if (prop.Property is IMachiningFeatureNumericProperty)
                {
                    var newProp = prop.Property as IMachiningFeatureNumericProperty;

                    if (!values.ContainsKey(newProp.DisplaySymbol))
                    {
                        // Several numeric entries can share a symbol, so all of them are gathered
                        // and one is chosen: the first used one, else the first. Example: "D"
                        // unused with 5 then used with 8 gives "D" from the second entry's
                        // ExtractPropertyValue; with neither used and resetInactiveParameters true
                        // it gives "0.00".
                        var listInputProperties = properties.Where(p => p.Property is IMachiningFeatureNumericProperty && p.Property.DisplaySymbol == newProp.DisplaySymbol).ToList();

                        IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> model = listInputProperties.Count > 0 ?
                            (listInputProperties.FirstOrDefault(p => p.IsUsed) ?? listInputProperties.FirstOrDefault()) : null;

                        if (model != null)
                        {
                            var val = model.Property as IMachiningFeatureNumericProperty;
                            string value = val.ExtractPropertyValue();

                            if (model.IsUsed)
                            {
                                values.Add(newProp.DisplaySymbol, value);
                            }
                            else
                            {
                                values.Add(newProp.DisplaySymbol, resetInactiveParameters ? "0.00" : value);
                            }
                        }
                    }
                }
                else if (prop.Property is IMachiningFeatureSearcheableMultiValuePropertyExt)
                {
                    // Only used properties with a symbol not yet present are written. A null Value
                    // stores the free TextValue as is; a Value with a null Key writes nothing;
                    // otherwise the extracted value is stored escaped.
                    var meProp = (IMachiningFeatureSearcheableMultiValuePropertyExt)prop.Property;

                    if (!values.ContainsKey(meProp.DisplaySymbol) && prop.IsUsed)
                    {
                        if (meProp.Value == null)
                        {
                            values.Add(meProp.DisplaySymbol, meProp.TextValue);
                        }
                        else if (meProp.Value.Key != null)
                        {
                            values.Add(meProp.DisplaySymbol, meProp.ExtractPropertyValue().ToSafeParameterString());
                        }
                    }
                }
                else if (prop.Property is IMachiningFeatureMultiValuePropertyExt)
                {
                    // Reached only when the searchable branch above did not match, since the
                    // branches are tested in order.
                    var meProp = prop.Property as IMachiningFeatureMultiValuePropertyExt;

                    if (!values.ContainsKey(meProp.DisplaySymbol) && prop.IsUsed)
                    {
                        if (meProp.Value.Key != null)
                        {
                            // Some special logic for the material case for now
                            var matProp = meProp.Value.Key as MiviNor.DataContractsInterface.IMaterialDescription;

                            // A key that is a material description stores its MaterialGroup
                            // unescaped; any other key stores the escaped extracted value.
                            values.Add(meProp.DisplaySymbol, matProp != null ? matProp.MaterialGroup : meProp.ExtractPropertyValue().ToSafeParameterString());
                        }
                    }
                }
                else if (prop.Property is IMachiningFeatureMetaEnumProperty)
                {
                    var meProp = prop.Property as IMachiningFeatureMetaEnumProperty;

                    // The value is filed under the source property's symbol, not the meta
                    // property's own, so it takes the place of the source parameter in the map.
                    if (!values.ContainsKey(meProp.SourceProperty.DisplaySymbol) && prop.IsUsed)
                    {
                        values.Add(meProp.SourceProperty.DisplaySymbol, meProp.Value.ToSafeParameterString());
                    }
                }
                else if (prop.Property is IMachiningFeatureMaterialProperty)
                {
                    var matProp = prop.Property as IMachiningFeatureMaterialProperty;

                    // Unlike the other branches there is no duplicate or IsUsed check, so a second
                    // material property, or an existing entry with the same symbol or the StdMat
                    // keys, makes Dictionary.Add throw ArgumentException.
                    values.Add(matProp.DisplaySymbol, matProp.SelectedMaterialInfo.GroupName);
                    if (matProp.SelectedMaterialInfo.Id != null)
                    {
                        // The StdMatId and StdMat keys are added only when a material id is
                        // present, and StdMatBrandId only when a brand is also set.
                        values.Add("StdMatId", matProp.SelectedMaterialInfo.Id.ToString());
                        values.Add("StdMat", matProp.SelectedMaterialInfo.Standard);
                        if (matProp.SelectedMaterialInfo.Brand != null)
                        {
                            values.Add("StdMatBrandId", matProp.SelectedMaterialInfo.Brand.ToString());
                        }
                    }
                }
                else
                {
                    throw new NotSupportedException("Feature parameter property type not supported");
                }
            }

            // Now let's resolve the limits/tolerances provided by the user
            foreach (var prop in properties.Where(p => p.Property is IMachiningFeatureNumericProperty).Cast<MachiningFeatureNumericPropertyViewModel>().ToList())
            {
                // Let's resolve any user number tolerances in case they apply
                if (prop.HasTolerance)
                {
                    // Runs after the value pass so every numeric symbol is already in the map.
                    // This loop visits every numeric entry, duplicates included, so one symbol may
                    // be written more than once; the cast above throws if a numeric property sits
                    // in another view-model type. Unused entries get zero limits when resetting,
                    // otherwise their own limits.
                    if (!prop.IsUsed)
                    {
                        if (resetInactiveParameters)
                        {
                            values.OverwriteToleranceLimitsInFeatureParameterData(prop.Property.DisplaySymbol, 0.0m, 0.0m);
                        }
                        else
                        {
                            values.OverwriteToleranceLimitsInFeatureParameterData(prop.Property.DisplaySymbol, prop.Property.Tolerance.LowTolerance, prop.Property.Tolerance.HighTolerance);
                        }
                        continue;
                    }

                    values.OverwriteToleranceLimitsInFeatureParameterData(prop.Property.DisplaySymbol, prop.Property.Tolerance.LowTolerance, prop.Property.Tolerance.HighTolerance);
                }
            }

            return values;
        }

        /// <summary>
        /// Same selection as ExtractAllPropertyValues but keyed by PropertyId, with no tolerance
        /// pass. The selected material's id and standard come back through the out parameters,
        /// which stay null when the groups are empty or hold no material property.
        /// </summary>
        public static Dictionary<int, string> ExtractRankingPropertyValues(IEnumerable<MachiningFeatureGroupOfPropertiesViewModel> groups, out int? materialId, out string materialStandard, bool resetInactiveParameters = true)
        {
            materialId = null;
            materialStandard = null;
            if (groups == null || !groups.Any())
            {
                return new Dictionary<int, string>();
            }

            var properties = GetFlattenedPropertiesList(groups);
            Dictionary<int, string> values = new Dictionary<int, string>();

            foreach (var prop in properties)
            {
                if (prop.Property is IMachiningFeatureNumericProperty)
                {
                    var newProp = prop.Property as IMachiningFeatureNumericProperty;

                    if (!values.ContainsKey(newProp.PropertyId))
                    {
                        // Same choice as for display symbols: the first used entry with this id,
                        // else the first, with "0.00" for an unused one when
                        // resetInactiveParameters is true.
                        var listInputProperties = properties.Where(p => p.Property is IMachiningFeatureNumericProperty && p.Property.PropertyId == newProp.PropertyId).ToList();

                        IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> model = listInputProperties.Count > 0 ?
                            (listInputProperties.FirstOrDefault(p => p.IsUsed) ?? listInputProperties.FirstOrDefault()) : null;

                        if (model != null)
                        {
                            var val = model.Property as IMachiningFeatureNumericProperty;
                            string value = val.ExtractPropertyValue();

                            if (model.IsUsed)
                            {
                                values.Add(newProp.PropertyId, value);
                            }
                            else
                            {
                                values.Add(newProp.PropertyId, resetInactiveParameters ? "0.00" : value);
                            }
                        }
                    }
                }
                else if (prop.Property is IMachiningFeatureMultiValuePropertyExt)
                {
                    // There is no branch for searchable multi-value properties here, and this one
                    // has no IsUsed or duplicate-id check, so a repeated id makes Add throw.
                    var meProp = prop.Property as IMachiningFeatureMultiValuePropertyExt;

                    if (meProp.Value.Key != null)
                    {
                        // Some special logic for the material case for now
                        var matProp = meProp.Value.Key as MiviNor.DataContractsInterface.IMaterialDescription;

                        values.Add(meProp.PropertyId, matProp != null ? matProp.MaterialGroup : meProp.ExtractPropertyValue().ToSafeParameterString());
                    }
                }
                else if (prop.Property is IMachiningFeatureMetaEnumProperty)
                {
                    var meProp = prop.Property as IMachiningFeatureMetaEnumProperty;

                    if (!values.ContainsKey(meProp.SourceProperty.PropertyId) && prop.IsUsed)
                    {
                        values.Add(meProp.SourceProperty.PropertyId, meProp.Value.ToSafeParameterString());
                    }
                }
                else if (prop.Property is IMachiningFeatureMaterialProperty)
                {
                    var matProp = prop.Property as IMachiningFeatureMaterialProperty;

                    // No duplicate check: a second material property with the same id throws; the
                    // out values are those of the material last assigned.
                    values.Add(matProp.PropertyId, matProp.SelectedMaterialInfo.GroupName);
                    materialId = matProp.SelectedMaterialInfo.Id;
                    materialStandard = matProp.SelectedMaterialInfo.Standard;
                }
                else
                {
                    throw new NotSupportedException("Feature parameter property type not supported");
                }
            }

            return values;
        }

        /// <summary>
        /// Wraps each data-contract group in a view model for the given unit, keeping input order;
        /// null or empty input gives an empty list rather than null.
        /// </summary>
        public static IList<MachiningFeatureGroupOfPropertiesViewModel> ToPropertiesViewModel(this IEnumerable<IMachiningFeaturePropertyGroupOfProperties> groups, Units unit)
        {
            IList<MachiningFeatureGroupOfPropertiesViewModel> list = new List<MachiningFeatureGroupOfPropertiesViewModel>();

            if (groups != null && groups.Any())
            {
                foreach (var grp in groups)
                {
                    var newGrp = new MachiningFeatureGroupOfPropertiesViewModel(grp, unit);

                    list.Add(newGrp);
                }
            }

            return list;
        }

        /// <summary>
        /// The extended numeric test comes first so an instance matching both numeric interfaces
        /// uses the extended copy constructor. Numeric and string properties get a new object; any
        /// other type is returned as the same instance, not a copy.
        /// </summary>
        public static IMachiningFeatureProperty Clone(this IMachiningFeatureProperty property)
        {
            if (property is IMachiningFeatureNumericPropertyExt)
            {
                return new MachiningFeatureNumericPropertyExt(property as IMachiningFeatureNumericPropertyExt);
            }
            if (property is IMachiningFeatureNumericProperty)
            {
                return new MachiningFeatureNumericPropertyExt(property as IMachiningFeatureNumericProperty);
            }
            if (property is IMachiningFeatureStringProperty)
            {
                return new MachiningFeatureStringPropertyExt(property as IMachiningFeatureStringProperty);
            }
            return property;
        }

        /// <summary>
        /// Maps each error's code to a message through DataHelpers, skips blank messages, and
        /// prefixes each with the group's tool group name in brackets. Example: two errors giving
        /// "A" and "B" become "[name]: A\n[name]: B"; no messages gives an empty string.
        /// </summary>
        public static string ToStringMessage(this IRuleEvaluationErrorGroup errorGroup)
        {
            IList<string> errorGroups = new List<string>();

            // Let's start by the Feed Calculations Errors for now
            foreach (var error in errorGroup.EvaluationErrors)
            {
                string automapperSimulationResult = DataHelpers.ToAdvancedFeedsAndSpeedsResultMessage(error.FeedSpeedCaluationErrorCode);
                if (!string.IsNullOrWhiteSpace(automapperSimulationResult))
                {
                    errorGroups.Add(string.Format("[{0}]: {1}", errorGroup.ProductGroup.ToToolGroupName(), automapperSimulationResult));
                }
            }

            if (errorGroups.Any())
            {
                return string.Join("\n", errorGroups);
            }
            return string.Empty;
        }

        /// <summary>
        /// Joins the non-blank messages of all groups with "\n"; null, empty or all-blank input
        /// gives an empty string.
        /// </summary>
        public static string ToStringMessage(this IList<IRuleEvaluationErrorGroup> errors)
        {
            string msg = string.Empty;
            IList<string> errorGroups = new List<string>();
            if (errors != null && errors.Any())
            {
                foreach (var errorGroup in errors)
                {
                    var errorMessage = errorGroup.ToStringMessage();
                    if (!string.IsNullOrWhiteSpace(errorMessage))
                    {
                        errorGroups.Add(errorMessage);
                    }
                }
            }

            if (errorGroups.Any())
            {
                return string.Join("\n", errorGroups);
            }

            return msg;
        }

        #region Not supported features

        /// <summary>
        /// Public, static and mutable, so code anywhere can change its entries at runtime; it
        /// starts with a single id.
        /// </summary>
        public static HashSet<long> NotSupportedFeaturesForMachines = new HashSet<long>()
        {
            66L
        };

        #endregion Not supported features
    }
}
