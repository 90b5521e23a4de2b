/*
 * Holds a hardness string together with its material number and that number's description.
 */
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class Hardness : IHardness
    {
        public string HardnessValue { get; private set; }

        public IMaterialDescriptionItem MaterialItem { get; private set; }

        public IMaterialNumberItem MaterialNumber { get; private set; }

        public Hardness(IMaterialNumberItem materialNumber, string hardness)
        {
            MaterialNumber = materialNumber;
            // MaterialItem is read from materialNumber.Description, so materialNumber must be
            // non-null.
            MaterialItem = MaterialNumber.Description;

            HardnessValue = hardness;
        }
    }
}
