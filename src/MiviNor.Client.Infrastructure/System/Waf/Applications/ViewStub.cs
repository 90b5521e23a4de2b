/*
 * Minimal IView that only stores the data context a view model assigns.
 */
using System.Windows;

namespace System.Waf.Applications
{
    public class ViewStub : IView
    {
        public object DataContext { get; set; }
    }
}
