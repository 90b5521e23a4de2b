/*
 * A brush that paints one fixed colour.
 */
namespace MiviNor.CommonMobile.Models
{
    public class SolidColor: IBrush
    {
        public Color Color { get; private set; }

        public SolidColor(Color color)
        {
            Color = color;
        }
    }
}
