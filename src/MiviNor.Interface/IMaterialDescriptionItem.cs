/*
 * Pairs a material description with two string values, HB and HRC.
 */
using MiviNor.DataContractsInterface;

namespace MiviNor.Interface
{
    public interface IMaterialDescriptionItem
    {
        IMaterialDescription Material { get; }
        string HB { get; }
        string HRC { get; }
    }
}
