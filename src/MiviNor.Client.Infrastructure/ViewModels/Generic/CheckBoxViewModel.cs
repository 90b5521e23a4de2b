/*
 * Holds a named check box's selection and enabled state, raising a property change for each.
 * Selection can be set freely, while the enabled state changes only through Enable, which derived
 * check boxes may extend.
 */
namespace MiviNor.Client.Infrastructure.ViewModels.Generic
{
    using Managers;

    /// <summary>
    /// A labelled check box that can be switched off as a whole.
    /// </summary>
    public class CheckBoxViewModel : NotifyObject, IEnableable
    {
        private bool _isSelected;
        /// <summary>
        /// Enabled from the start until Enable(false) is called.
        /// </summary>
        private bool _isEnabled = true;

        public CheckBoxViewModel(string name, bool isSelected, string automationId)
        {
            Name = name;
            _isSelected = isSelected;
            AutomationId = automationId;
        }

        public string Name { get; }

        public string AutomationId { get; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value, () => IsSelected); }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            private set { SetProperty(ref _isEnabled, value, () => IsEnabled); }
        }

        public virtual void Enable(bool enabled)
        {
            IsEnabled = enabled;
        }
    }
}
