// Stands in for System.Windows.HorizontalAlignment of WPF (PresentationFramework), used by the
// spreadsheet image headers, which no served package gives to a net10.0 library.
namespace System.Windows
{
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
        Stretch
    }
}
