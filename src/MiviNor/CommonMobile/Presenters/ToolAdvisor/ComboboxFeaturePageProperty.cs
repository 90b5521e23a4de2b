/*
 * Exposes a multi-value machining feature property as a combobox page property. The selected item
 * and the list of choices are read straight from the wrapped property, and a new selection is
 * written back before editing starts. The title is copied from the property's caption once, at
 * construction.
 */
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    public class ComboboxFeaturePageProperty : FeaturePagePropertyBase<MachiningFeatureMultiValuePropertyViewModel, IMachiningFeatureMultiValuePropertyExt>, IComboboxFeaturePageProperty
    {
        public IMachiningFeatureEnumItem SelectedValue
        {
            get
            {
                return Property.SelectedValue;
            }
            set
            {
                Property.SelectedValue = value;
                // Runs only after the new value is stored on the property, so editing starts with
                // the updated selection.
                StartEditing();
            }
        }

        public IList<IMachiningFeatureEnumItem> SelectableValues
        {
            get
            {
                return Property.Values;
            }
        }

        public ComboboxFeaturePageProperty(MachiningFeatureMultiValuePropertyViewModel comboboxProperty) : base(comboboxProperty)
        {
            this.Title = Property.Caption;
        }

        public override string ToString()
        {
            // Formats as "Title - caption of the selected item", for example "Machine - Lathe 1".
            return $"{Title} - {SelectedValue.Caption}";
        }
    }
}
