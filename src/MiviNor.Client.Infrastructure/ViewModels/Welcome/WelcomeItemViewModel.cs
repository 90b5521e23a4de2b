/*
 * Holds the data of one home screen tile; only IsVisible and IsEnabled raise change notices, and
 * the other properties are plain values that bindings do not see change.
 */
namespace MiviNor.Client.Infrastructure.ViewModels.Welcome
{
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using Managers;

    /// <summary>
    /// A home screen tile: clicking it runs ClickedCommand.
    /// </summary>
    public class WelcomeItemViewModel : NotifyObject
    {
        private bool _isVisible;
        /// <summary>
        /// A new tile is enabled but hidden until IsVisible is set to true.
        /// </summary>
        private bool _isEnabled = true;

        public string UniqueId { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public BitmapImage Image { get; set; }

        public ICommand ClickedCommand { get; set; }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { SetProperty(ref _isVisible, value, () => IsVisible); }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetProperty(ref _isEnabled, value, () => IsEnabled); }
        }
    }
}
