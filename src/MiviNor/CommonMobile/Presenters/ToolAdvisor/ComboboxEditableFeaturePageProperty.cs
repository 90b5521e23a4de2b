using System.Collections.Generic;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Interface;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    /// <summary>
    /// Editable combobox for a searcheable multi-value feature property: the user picks a listed
    /// value or types free text, and either way the property keeps the text.
    /// </summary>
    public class ComboboxEditableFeaturePageProperty : FeaturePagePropertyBase<MachiningFeatureSearcheableMultiValuePropertyViewModel, IMachiningFeatureMultiValuePropertyExt>
    {
        public string DisplayText
        {
            get { return ((IMachiningFeatureSearcheableMultiValuePropertyExt)Property.Property).DisplayTextValue; }
            set
            {
                ((IMachiningFeatureSearcheableMultiValuePropertyExt)Property.Property).DisplayTextValue = value;
                Property.IsUsed = true;
                OnPropertyChanged();
            }
        }

        public IList<IMachiningFeatureEnumItem> SelectableValues
        {
            get { return Property.Values; }
        }

        public ComboboxEditableFeaturePageProperty(MachiningFeatureSearcheableMultiValuePropertyViewModel comboboxProperty) : base(comboboxProperty)
        {
        }

        public override string ToString()
        {
            return $"{Title} - {DisplayText}";
        }
    }
}
