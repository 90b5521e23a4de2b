namespace System.Windows.Media.Imaging
{
    /// <summary>
    /// A single image frame known by its path; like BitmapImage, nothing is decoded.
    /// </summary>
    public class BitmapFrame : ImageSource
    {
        private BitmapFrame(Uri bitmapUri)
        {
            Url = bitmapUri?.OriginalString;
        }

        public static BitmapFrame Create(Uri bitmapUri)
        {
            return new BitmapFrame(bitmapUri);
        }
    }
}
