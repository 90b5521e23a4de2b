/*
 * Wraps an enum-value property as a meta property that copies its base fields, keeps the source
 * object, and can carry a map from a string key to child properties.
 */
using System;
using System.Collections.Generic;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class MachiningFeatureMetaEnumProperty : MachiningFeaturePropertyExt, IMachiningFeatureMetaEnumProperty
    {
        private Dictionary<string, IList<IMachiningFeatureProperty>> _childPropertiesMap;
        public IMachiningFeatureEnumValueProperty SourceProperty { get; private set; }
        public Dictionary<string, IList<IMachiningFeatureProperty>> ChildPropertiesMap
        {
            get { return _childPropertiesMap; }
        }
        public string Value { get; set; }

        /// <summary>
        /// The base fields are copied from property, and SourceProperty keeps the original object.
        /// </summary>
        public MachiningFeatureMetaEnumProperty(IMachiningFeatureEnumValueProperty property) : base(property.PropertyId, property.ShortDescription, property.Caption, property.ToolTips, property.PropertyImageId, property.DisplaySymbol, property.DisplayImageId, property.IsMandatory)
        {
            if (property == null) throw new ArgumentNullException("property");
            SourceProperty = property;
        }

        /// <summary>
        /// Stores the dictionary as given without copying it; through the other constructor,
        /// ChildPropertiesMap stays null.
        /// </summary>
        public MachiningFeatureMetaEnumProperty(IMachiningFeatureEnumValueProperty property, Dictionary<string, IList<IMachiningFeatureProperty>> dict) : this(property)
        {
            _childPropertiesMap = dict;
        }
    }
}
