/*
 * Wraps each of the property's materials in a selectable entry. It keeps the single ticked entry,
 * the property's stored material and the displayed group name in step.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Data;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Machining
{
    /// <summary>
    /// Choice of the workpiece material among the property's materials; the selection is kept
    /// in the property.
    /// </summary>
    public class MachiningFeatureMaterialPropertyViewModel : MachiningFeaturePropertyViewModel<IMachiningFeatureMaterialProperty>
    {
        private ISelectableObject<IMaterialInfo> _selectedMaterialInfo;

        public MachiningFeatureMaterialPropertyViewModel(IMachiningFeatureMaterialProperty property)
            : base(property)
        {
            // An entry starts ticked when it is the same object as the property's selected
            // material; null Values give an empty list.
            Materials = (property.Values ?? new List<IMaterialInfo>())
                .Select(p => (ISelectableObject<IMaterialInfo>)new SelectableObject<IMaterialInfo>(p, p == property.SelectedMaterialInfo)).ToList();
            _selectedMaterialInfo = Materials.FirstOrDefault(p => p.IsSelected);
        }

        public List<ISelectableObject<IMaterialInfo>> Materials { get; }

        /// <summary>Other materials can be picked in the advanced material dialog.</summary>
        public bool ShowAdvancedMaterial => true;

        public ISelectableObject<IMaterialInfo> SelectedMaterialInfo
        {
            get { return _selectedMaterialInfo; }
            set
            {
                if (_selectedMaterialInfo == value)
                {
                    return;
                }
                // The old entry is unticked before the new one is ticked, so this setter leaves at
                // most one entry ticked.
                if (_selectedMaterialInfo != null)
                {
                    _selectedMaterialInfo.IsSelected = false;
                }
                _selectedMaterialInfo = value;
                if (value != null)
                {
                    value.IsSelected = true;
                }
                // A null value clears the property's material, after which GetStringValue returns
                // null.
                Property.SelectedMaterialInfo = value?.ObjectData;
                // Any change, clearing included, marks the property as used.
                IsUsed = true;
                RaisePropertyChanged(nameof(SelectedMaterialInfo));
            }
        }

        public override string GetStringValue()
        {
            return Property.SelectedMaterialInfo?.GroupName;
        }
    }
}
