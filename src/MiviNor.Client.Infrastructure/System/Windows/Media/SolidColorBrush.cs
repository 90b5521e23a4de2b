namespace System.Windows.Media
{
    /// <summary>
    /// Stands in for the WPF single-colour brush outside WPF; only the colour is kept.
    /// </summary>
    public class SolidColorBrush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }
}
