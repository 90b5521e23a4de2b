/*
 * Gives view models a Text property that raises a "Text" change notification on every assignment,
 * even when the value is unchanged.
 */
namespace MiviNor.Client.Infrastructure.View
{
    using MiviNor.Client.Infrastructure.Managers;

    public abstract class ViewModelBase : NotifyObject
    {
        private string _text;

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                RaisePropertyChanged("Text");
            }
        }
    }
}
