using System.ComponentModel;
using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// Base of the pages that keep their own navigation history. Pointer follows the history's
    /// Cursor; a change of Pointer is raised as PointerPropertyName.
    /// </summary>
    public abstract class NavigationPointer : INavigationPointer
    {
        public static string PointerPropertyName = "Pointer";

        private IHistory<IHistoryPage> _currentNavigationHistory;
        private object _pointer;

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual bool IsRootPage => false;

        public IHistory<IHistoryPage> CurrentNavigationHistory
        {
            get { return _currentNavigationHistory; }
            protected set
            {
                if (_currentNavigationHistory != null)
                {
                    _currentNavigationHistory.PropertyChanged -= CurrentNavigationHistoryPropertyChanged;
                }

                _currentNavigationHistory = value;

                if (_currentNavigationHistory != null)
                {
                    _currentNavigationHistory.PropertyChanged += CurrentNavigationHistoryPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Setting the same object again raises nothing; ResetPointer first to have it raised.
        /// </summary>
        public object Pointer
        {
            get { return _pointer; }
            protected set
            {
                if (ReferenceEquals(_pointer, value))
                {
                    return;
                }

                _pointer = value;
                RaisePropertyChanged(PointerPropertyName);
            }
        }

        /// <summary>
        /// True when the page the Pointer moved to was newly added to the history.
        /// </summary>
        public bool IsPointerNewPage { get; private set; }

        public void SetPointerToSelf()
        {
            Pointer = this;
        }

        /// <summary>
        /// Forgets the current pointer without raising a change, so the next assignment is raised.
        /// </summary>
        protected void ResetPointer()
        {
            _pointer = null;
            IsPointerNewPage = false;
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged(string propertyName, object oldValue, object newValue)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedExtEventArgs(propertyName, oldValue, newValue));
        }

        private void CurrentNavigationHistoryPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != NavigationHistory.CursorPropertyName)
            {
                return;
            }

            IsPointerNewPage = (e as CursorPropertyChangedEventArgs)?.IsNewPage ?? false;
            Pointer = _currentNavigationHistory.Cursor;
        }
    }
}
