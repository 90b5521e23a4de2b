namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Stand-in for a grid column header: a caption and an optional image path. A plain string
    /// converts to a header with that caption, and a header converts back to its caption.
    /// </summary>
    public class GridViewColumnHeader
    {
        public string Content { get; set; }

        public string Image { get; set; }

        public static implicit operator GridViewColumnHeader(string content)
        {
            return content == null ? null : new GridViewColumnHeader { Content = content };
        }

        public static implicit operator string(GridViewColumnHeader header)
        {
            return header?.Content;
        }

        public override string ToString()
        {
            return Content;
        }
    }
}
