/*
 * Holds a fixed text handed in at construction and exposes it as a read-only property.
 */
using MiviNor.Client.Infrastructure.Managers;
namespace MiviNor.Client.Infrastructure.View_Models.User
{
    public class LicensePageViewModel : NotifyObject
    {
        private string _text;
        public string Text { get { return _text; } }
        public LicensePageViewModel(string text)
        {
            _text = text;
        }
    }
}
