/*
 * Stores a gradient's direction, offsets and colour stops as given, without checking that the two
 * arrays have the same length.
 */
namespace MiviNor.CommonMobile.Models
{
    public class LinearGradient: IBrush
    {
        public Color[] Stops { get; private set; }
        public double[] Offsets { get; private set; }

        public double Direction { get; private set; }

        public LinearGradient(double direction, double[] offsets, Color[] stops)
        {
            Stops = stops;
            Direction = direction;
            Offsets = offsets;
        }
    }
}
