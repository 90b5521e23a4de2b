/*
 * Wraps an enum-valued feature property together with the page properties that depend on it, and
 * keeps their visibility in step with the current selection. When this property is shown, each
 * subproperty is visible only if the enum view model's Properties list holds an entry for its
 * DalProperty; when it is hidden, all subproperties are hidden. Changing SelectedValue refreshes
 * that visibility and then raises RedrawSubproperties. Editing a subproperty records it as the
 * enum view model's SelectedProperty, and Dispose detaches those handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Interface;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    public class EnumFeaturePagePropertyBase: FeaturePagePropertyBase<MachiningFeatureEnumValuePropertyViewModel, IMachiningFeatureMetaEnumProperty>, IComboboxFeaturePageProperty, IDisposable
    {
        public event EventHandler RedrawSubproperties;

        protected virtual void OnRedrawSubproperties()
        {
            var handler = RedrawSubproperties;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public IMachiningFeatureEnumItem SelectedValue
        {
            get { return Property.SelectedValue; }
            set
            {
                // Setting the same item again does nothing, so no refresh or redraw event is
                // raised.
                if (Property.SelectedValue == value) return;
                Property.SelectedValue = value;
                // Visibility is refreshed before the event so listeners redraw the updated set.
                RefreshSubpropertiesVisibility();
                OnRedrawSubproperties();
            }
        }

        public override bool IsVisible
        {
            get { return base.IsVisible; }
            set
            {
                base.IsVisible = value;
                RefreshSubpropertiesVisibility();
            }
        }

        private readonly List<IInternalFeaturePagePropertyBase> _subproperties;

        private void RefreshSubpropertiesVisibility()
        {
            // Needed because the base constructor sets IsVisible, which calls this override before
            // the constructor here has assigned the list.
            if (_subproperties == null) return;
            if (IsVisible)
            {
                _subproperties.ForEach(subproperty =>
                {
                    var isVisible = Property.Properties.Any(x => x.Property == subproperty.DalProperty);
                    subproperty.IsVisible = isVisible;
                });
            }
            else
            {
                _subproperties.ForEach(subproperty => subproperty.IsVisible = false);
            }
        }

        public IList<IMachiningFeatureEnumItem> SelectableValues => Property.Values;

        internal List<IInternalFeaturePagePropertyBase> Properties => _subproperties;

        internal EnumFeaturePagePropertyBase(MachiningFeatureEnumValuePropertyViewModel enumProperty, List<IInternalFeaturePagePropertyBase> subproperties): base(enumProperty)
        {
            _subproperties = subproperties;
            foreach (var subproperty in subproperties)
            {
                subproperty.EditingStarted += SubpropertyOnEditingStarted;
            }
            // Replaces the base title, which may carry the code in parentheses, with the bare
            // caption.
            Title = Property.Caption;
            RefreshSubpropertiesVisibility();
        }

        private void SubpropertyOnEditingStarted(IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> machiningFeaturePropertyViewModel)
        {
            Property.SelectedProperty = machiningFeaturePropertyViewModel;
        }

        public void Dispose()
        {
            foreach (var subproperty in _subproperties)
            {
                subproperty.EditingStarted -= SubpropertyOnEditingStarted;
            }
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Title, SelectedValue.Caption);
        }
    }
}
