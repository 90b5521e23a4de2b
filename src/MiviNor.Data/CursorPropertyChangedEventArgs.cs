/*
 * Property-change event data that also carries a flag, fixed at construction, telling handlers
 * whether the change came with a new page.
 */
using System.ComponentModel;

namespace MiviNor.Data
{
    public class CursorPropertyChangedEventArgs : PropertyChangedEventArgs
    {
        private readonly bool _isNewPage;

        public virtual bool IsNewPage => _isNewPage;

        public CursorPropertyChangedEventArgs(string propertyName, bool isNewPage)
            : base(propertyName)
        {
            _isNewPage = isNewPage;
        }
    }
}
