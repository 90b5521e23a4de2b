/*
 * Minimal tab model: only IsActive raises PropertyChanged, and only when its value actually
 * changes; Header, LoadingTask, LoadingMessage and ExceptionMessage are plain properties with no
 * notifications.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    public class TabModelStub : ITabModel
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            // The handler is copied first so an unsubscribe between check and call cannot null it.
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        private bool _isActive;

        public bool IsActive 
        {
            get
            {
                return _isActive;
            }

            set
            {
                // Skipping equal values avoids redundant IsActive notifications.
                if (_isActive == value) return;
                _isActive = value;
                OnPropertyChanged("IsActive");
            }
        }

        public string Header { get; set; }
        public Task LoadingTask { get; set; }
        public string LoadingMessage { get; set; }
        public object ExceptionMessage { get; set; }
    }
}
