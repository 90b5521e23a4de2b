/*
 * A checkbox cell that mirrors a ResultItemViewModel's IsSelected instead of storing its own
 * state. Reading and writing IsChecked go straight to the item. A handler on the item's
 * PropertyChanged raises IsChecked again when IsSelected changes. Dispose drops the item and runs
 * the stored unsubscribe action, and the protected constructor makes an instance with no item for
 * subclasses that keep their own state.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.Common.Core.Helpers;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Common.Helpers;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    public class MachiningSelectionCellModel : CheckableCellModelBase, IMachiningSequencePageSpreadSheetCellModel, IDisposable
    {
        ResultItemViewModel _displayedAssembly;

        Action _unsubscribe;

        /// <summary>
        /// The name is taken once from an expression, so it stays in step with the property if that
        /// is renamed.
        /// </summary>
        private static readonly string IsSelectedPropertyName = PropertyHelper.ExtractPropertyName((ResultItemViewModel x) => x.IsSelected);

        public override bool IsChecked
        {
            // Without an item, the cell reads as unchecked.
            get { return _displayedAssembly?.IsSelected ?? false; }
            set
            {
                if (_displayedAssembly != null)
                    _displayedAssembly.IsSelected = value;
                // The event is raised on every set, even when no item is attached or the value did
                // not change.
                OnPropertyChanged();
            }
        }

        protected MachiningSelectionCellModel(DropDownState dropDownState) : base("", dropDownState) //ignore text
        {

        }

        public MachiningSelectionCellModel(ResultItemViewModel displayedAssembly, DropDownState dropDownState)
         : base("", dropDownState) //ignore text
        {
            _displayedAssembly = displayedAssembly;

            // The returned action is stored so Dispose can remove the handler. The handler reaches
            // this cell only through its host argument.
            _unsubscribe = WeakEventManager.SetPropertyChangedHandler(this, e =>
                    displayedAssembly.PropertyChanged += e, e => displayedAssembly.PropertyChanged -= e,
                (host, sender, e) => host.DisplayedAssemblyOnPropertyChanged(sender, e));
        }

        void DisplayedAssemblyOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == IsSelectedPropertyName)
                OnPropertyChanged(nameof(IsChecked));
        }

        /// <summary>
        /// An instance made by the protected constructor has no subscription, so there is nothing
        /// to unsubscribe.
        /// </summary>
        public void Dispose()
        {
            // After Dispose, IsChecked reads false and ignores writes.
            _displayedAssembly = null;
            _unsubscribe?.Invoke();
        }
    }
}
