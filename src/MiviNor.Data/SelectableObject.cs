/*
 * Wraps a value with two selection flags and with parent and child links, raising PropertyChanged
 * only when a flag actually changes so bound views refresh. The two flags are independent: setting
 * one never changes the other, and neither setter touches ParentObject or SubGroups.
 */
using System.ComponentModel;
using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// Wraps a value with its selection state and its place in a hierarchy of selectable values.
    /// </summary>
    public class SelectableObject<T> : ISelectableObject<T>
    {
        private bool _isSelected;
        /// <summary>
        /// Starts null; unlike _isSelected, the constructor never sets it.
        /// </summary>
        private bool? _isNullableSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        public SelectableObject(T objectData, bool selected = false, ISelectableObject<T> parentObject = null)
        {
            ObjectData = objectData;
            _isSelected = selected;
            ParentObject = parentObject;
            // Adding a child here does not set the child's ParentObject; the two links agree only
            // if the code that fills them sets both.
            SubGroups = new BindingList<ISelectableObject<T>>();
        }

        public T ObjectData { get; private set; }

        public BindingList<ISelectableObject<T>> SubGroups { get; private set; }

        public ISelectableObject<T> ParentObject { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Setting the same value again raises no event.
                if (_isSelected == value) return;
                _isSelected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }

        public bool? IsNullableSelected
        {
            get { return _isNullableSelected; }
            set
            {
                if (_isNullableSelected == value) return;
                _isNullableSelected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsNullableSelected)));
            }
        }

        /// <summary>
        /// Shallow copy: the clone shares ObjectData, SubGroups and ParentObject.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
