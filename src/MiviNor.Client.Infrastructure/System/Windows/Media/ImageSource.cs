namespace System.Windows.Media
{
    /// <summary>
    /// An image known by its path; the mobile views load it themselves from Url.
    /// </summary>
    public abstract class ImageSource
    {
        public string Url { get; protected set; }
    }
}
