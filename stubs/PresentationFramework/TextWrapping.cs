// Stands in for System.Windows.TextWrapping of WPF (PresentationFramework), which the mobile grid helpers set on
// column header texts, and which no served package gives to a net10.0 library.
namespace System.Windows
{
    public enum TextWrapping
    {
        WrapWithOverflow,
        NoWrap,
        Wrap
    }
}
