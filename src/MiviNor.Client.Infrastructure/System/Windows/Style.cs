namespace System.Windows
{
    /// <summary>
    /// A named template; the mobile views pick how to draw a cell by TemplateName.
    /// </summary>
    public class Style
    {
        public string TemplateName { get; set; }
    }
}
