using System;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    /// <summary>
    /// Picks the view model that edits a machining feature property of a given kind.
    /// </summary>
    public static class MachiningViewModelProvider
    {
        /// <param name="property">The property to edit.</param>
        /// <param name="unit">Unit system whose labels numeric properties show.</param>
        /// <param name="isUsed">Whether the property takes part from the start, entered or not.</param>
        public static IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> CreatePropertyViewModel(IMachiningFeatureProperty property, Units unit, bool isUsed)
        {
            IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> result;
            // The more specific interfaces are tested first: searchable derives from multi value.
            if (property is IMachiningFeatureMetaEnumProperty)
            {
                result = new MachiningFeatureEnumValuePropertyViewModel((IMachiningFeatureMetaEnumProperty)property, unit);
            }
            else if (property is IMachiningFeatureSearcheableMultiValuePropertyExt)
            {
                result = new MachiningFeatureSearcheableMultiValuePropertyViewModel((IMachiningFeatureSearcheableMultiValuePropertyExt)property);
            }
            else if (property is IMachiningFeatureMultiValuePropertyExt)
            {
                var multiValue = (IMachiningFeatureMultiValuePropertyExt)property;
                result = multiValue.SupportsMultiSelect
                    ? (IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>)new MachiningFeatureMultiSelectValuePropertyViewModel(multiValue)
                    : new MachiningFeatureMultiValuePropertyViewModel(multiValue);
            }
            else if (property is IMachiningFeatureNumericProperty)
            {
                result = new MachiningFeatureNumericPropertyViewModel((IMachiningFeatureNumericProperty)property, unit);
            }
            else if (property is IMachiningFeatureStringProperty)
            {
                result = new MachiningFeatureStringPropertyViewModel((IMachiningFeatureStringProperty)property);
            }
            else if (property is IMachiningFeatureMaterialProperty)
            {
                result = new MachiningFeatureMaterialPropertyViewModel((IMachiningFeatureMaterialProperty)property);
            }
            else
            {
                throw new NotSupportedException("Feature parameter property type not supported");
            }

            if (isUsed)
            {
                result.IsUsed = true;
            }
            return result;
        }
    }
}
