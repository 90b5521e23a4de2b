/*
 * Read-only hardness value paired with a material description item and a material number item.
 */
using MiviNor.Enumerations.Enum;

namespace MiviNor.Interface
{
    public interface IHardness
    {
        string HardnessValue { get; }

        IMaterialDescriptionItem MaterialItem { get; }

        IMaterialNumberItem MaterialNumber { get; }
    }
}
