/*
 * Wraps a material property view model for a feature page. The title comes from the view model's
 * caption, and `ToString` shows the selected material's description.
 */
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Interface;
using System.Collections.Generic;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    public class MaterialFeaturePageProperty : FeaturePagePropertyBase<MachiningFeatureMaterialPropertyViewModel, IMachiningFeatureMaterialProperty>, IComboboxFeaturePageProperty
    {
        public MaterialFeaturePageProperty(MachiningFeatureMaterialPropertyViewModel materialProperty)
            : base(materialProperty)
        {
            Title = Property.Caption;
        }

        public override string ToString()
        {
            // If no material is selected, the null-conditional yields null, and concatenation
            // treats null as empty, so the result ends in " - ".
            return Title + " - " + Property.SelectedMaterialInfo?.ObjectData.Description; 
        }

        /// <summary>
        /// These two combobox members are stored only here and are not linked to the wrapped
        /// material view model.
        /// </summary>
        public IMachiningFeatureEnumItem SelectedValue { get; set; }

        public IList<IMachiningFeatureEnumItem> SelectableValues { get; set; }


    }
}
