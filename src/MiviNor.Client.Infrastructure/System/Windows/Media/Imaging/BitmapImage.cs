namespace System.Windows.Media.Imaging
{
    /// <summary>
    /// Holds the image path only; nothing is decoded.
    /// </summary>
    public class BitmapImage : ImageSource
    {
        public BitmapImage(string url)
        {
            Url = url;
        }

        public BitmapImage(Uri uriSource)
            : this(uriSource?.OriginalString)
        {
        }
    }
}
