using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.DrateDex.Property;
using MiviNor.Data;
using MiviNor.DataContracts;
using MachiningNumericDefaultValue = MiviNor.DataContracts.MachiningNumericDefaultValue;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Interface;

namespace MiviNor.Client.Services.Utility
{
    public static class DataTransferHelper
    {
        /// <summary>
        /// Keeps only properties whose cache entry is a TypedProperty. Any exception ends the loop
        /// and returns what was collected so far, without reporting an error.
        /// </summary>
        public static List<IObjectPropertyValue> ToExtendedPropertyList(this IEnumerable<IObjectPropertyValue> properties, PropertyCache propertyCache)
        {
            List<IObjectPropertyValue> extendedPropertyList = new List<IObjectPropertyValue>();

            try
            {
                foreach (IObjectPropertyValue objectPropertyValue in properties)
                {
                    ITypedProperty p = propertyCache.GetPropById(objectPropertyValue.PropertyId);

                    if (p is TypedProperty)
                    {
                        extendedPropertyList.Add(new ObjectPropertyValueExtended(p, objectPropertyValue));
                    }
                }
            }
            catch (Exception)
            {
            }



            return extendedPropertyList;
        }

        public static IEnumerable<IMachiningFeatureMetaEnumProperty> CreateAdvancedMachiningProperties(this IEnumerable<IMachiningFeaturePropertyGroupOfProperties> groups)
        {
            IList<IMachiningFeatureMetaEnumProperty> advMachiningProperties = new List<IMachiningFeatureMetaEnumProperty>();

            //-----
            // Each "group" represents either a today, needed or ideal group of properties and contains only one group for default (IPropGroupProps).
            // From the group, we need to parse out the groupings.  Each grouping can then have multiple properties (in form of IMachProps objects).
            //-----
            foreach (IGrouping<int, IMachiningFeaturePropertyGroupOfProperties> currentGroupOfProperties in groups.GroupBy(p => p.FeatureProperties.First().PropertyId))
            {
                                                
                //-----
                // Assumes that there is only one enum property per grouping in a given GroupOfProperties.
                // Assumes that each ValidValues in the enum have a corresponding grouping of properties in the GroupOfProperties.
                //-----

                IMachiningFeatureEnumValueProperty enumProperty = currentGroupOfProperties.First().FeatureProperties.First() as IMachiningFeatureEnumValueProperty;

                if (enumProperty != null)
                {
                    // Create a dictionary of Property List where Key = Enum value, Value = list of properties
                    Dictionary<string, IList<IMachiningFeatureProperty>> valuePropertiesMap = new Dictionary<string, IList<IMachiningFeatureProperty>>();

                    int counter = 0;
                    foreach (IMachiningFeaturePropertyGroupOfProperties featurePropertyGroupOfProperties in currentGroupOfProperties)
                    {
                        // Defaults are filled in before the count check. A group past the last
                        // enum value is still updated but not mapped.
                        UpdatePropertiesDefaults(featurePropertyGroupOfProperties.FeatureProperties);
                        //-----
                        // Make sure there are the same number of enum values as total enum properties in the grouping.
                        //-----
                        if (counter >= enumProperty.ValidEnumValue.ValidEnumValues.Count)
                        {
                            break;
                        }

                        // The n-th group maps to the n-th valid enum value, so input order
                        // matters. For example, with 3 values and 4 groups, the fourth group is
                        // dropped. Enum properties are left out of each list. A repeated enum
                        // value throws from Add.
                        valuePropertiesMap.Add(enumProperty.ValidEnumValue.ValidEnumValues[counter],
                            featurePropertyGroupOfProperties.FeatureProperties.Where(p => !(p is IMachiningFeatureEnumValueProperty)).ToList());

                        counter++;
                    }

                    // Create an Advanced Machining Property, and add it to the list of advanced machining properties.
                    MachiningFeatureMetaEnumProperty advMachiningProperty = new MachiningFeatureMetaEnumProperty(enumProperty, valuePropertiesMap);
                    advMachiningProperties.Add(advMachiningProperty);
                }
            }

            return advMachiningProperties;
        }

        /// <summary>
        /// Optional numeric properties end up with a non-null default: a missing default object is
        /// created and a null value becomes 0. Mandatory ones are left untouched.
        /// </summary>
        public static void UpdatePropertiesDefaults(this IEnumerable<IMachiningFeatureProperty> properties)
        {
            foreach (var property in properties)
            {
                var numberDefault = property as IMachiningFeatureNumericProperty;
                if (numberDefault != null && !numberDefault.IsMandatory)
                {
                    if (numberDefault.DefaultValue == null)
                    {
                        numberDefault.DefaultValue = new MachiningNumericDefaultValue();
                    }

                    numberDefault.DefaultValue.Value = numberDefault.DefaultValue.Value ?? 0.0m;
                }
            }
        }
    }
}
