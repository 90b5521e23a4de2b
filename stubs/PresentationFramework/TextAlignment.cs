// Stands in for System.Windows.TextAlignment of WPF (PresentationFramework), which spreadsheet
// headers and cells carry for the platform views, and which no served package gives to a
// net10.0 library.
namespace System.Windows
{
    public enum TextAlignment
    {
        Left,
        Right,
        Center,
        Justify
    }
}
