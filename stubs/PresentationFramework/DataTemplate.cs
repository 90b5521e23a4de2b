// Stands in for System.Windows.DataTemplate of WPF (PresentationFramework) in the mobile flavour, where a cell
// template is only a named Style (the mobile views choose how to draw a cell by TemplateName): a template
// found as a resource and set as a column's cell template converts to and from that Style.
namespace System.Windows
{
    public sealed class DataTemplate
    {
        public string TemplateName { get; set; }

        public static implicit operator DataTemplate(Style style)
        {
            return style == null ? null : new DataTemplate { TemplateName = style.TemplateName };
        }

        public static implicit operator Style(DataTemplate template)
        {
            return template == null ? null : new Style { TemplateName = template.TemplateName };
        }
    }
}
