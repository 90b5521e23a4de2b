/*
 * Machining-feature property holding a string value and linked to a source enum property, with a
 * map from string keys to lists of child properties.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.Interface
{
    public interface IMachiningFeatureMetaEnumProperty : IMachiningFeatureProperty
    {
        IMachiningFeatureEnumValueProperty SourceProperty { get; }

        Dictionary<string, IList<IMachiningFeatureProperty>> ChildPropertiesMap { get; }

        string Value { get; set; }
    }
}
