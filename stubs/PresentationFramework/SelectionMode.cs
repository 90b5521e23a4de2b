// Stands in for System.Windows.Controls.SelectionMode of WPF (PresentationFramework), which the mobile grid helpers
// set on tree lists that are only read as data, and which no served package gives to a net10.0 library.
namespace System.Windows.Controls
{
    public enum SelectionMode
    {
        Single,
        Multiple,
        Extended
    }
}
