/*
 * Wraps a list of value and display-name pairs as item view models and tracks the chosen one.
 * SelectedItem raises its change and then calls the selection-changed action with the new item.
 * SelectItemByKey finds an item by value and goes through that same setter.
 */
namespace MiviNor.Client.Infrastructure.ViewModels.Generic
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Managers;

    /// <summary>
    /// A drop-down list of values with their display names. Choosing an item calls the
    /// selection-changed action, if one was given.
    /// </summary>
    public class ComboBoxViewModel<T> : NotifyObject, IEnableable
    {
        private readonly Action<ComboBoxItemViewModel<T>> _selectionChanged;
        private ComboBoxItemViewModel<T> _selectedItem;
        private bool _isEnabled = true;

        public ComboBoxViewModel(IEnumerable<Tuple<T, string>> items, string automationId)
            : this(items, null, automationId)
        {
        }

        public ComboBoxViewModel(IEnumerable<Tuple<T, string>> items, Action<ComboBoxItemViewModel<T>> selectionChanged, string automationId)
        {
            // The pairs are read once, here: Item1 becomes the value and Item2 the shown name, so
            // later changes to the source are not seen.
            Items = new ObservableCollection<ComboBoxItemViewModel<T>>(items.Select(p => new ComboBoxItemViewModel<T>(p.Item1, p.Item2)));
            _selectionChanged = selectionChanged;
            AutomationId = automationId;
        }

        public ObservableCollection<ComboBoxItemViewModel<T>> Items { get; }

        public string AutomationId { get; }

        public ComboBoxItemViewModel<T> SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // The action runs only when SetProperty returns true, and it receives null when
                // the selection is cleared.
                if (SetProperty(ref _selectedItem, value, () => SelectedItem))
                {
                    _selectionChanged?.Invoke(value);
                }
            }
        }

        /// <summary>
        /// Selects the item holding the key; with no such item nothing is selected.
        /// </summary>
        public void SelectItemByKey(T key)
        {
            // Default equality for T decides. With duplicate keys the first matching item wins,
            // and an absent key sets SelectedItem to null, which still calls the action.
            SelectedItem = Items.FirstOrDefault(p => EqualityComparer<T>.Default.Equals(p.Value, key));
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            private set { SetProperty(ref _isEnabled, value, () => IsEnabled); }
        }

        public void Enable(bool enabled)
        {
            IsEnabled = enabled;
        }

        public class ComboBoxItemViewModel<TValue>
        {
            public ComboBoxItemViewModel(TValue value, string name)
            {
                Value = value;
                Name = name;
            }

            public TValue Value { get; }

            public string Name { get; }

            public override string ToString()
            {
                // Returning Name lets a control that shows the item itself display its name.
                return Name;
            }
        }
    }
}
