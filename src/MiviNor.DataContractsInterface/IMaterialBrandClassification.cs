/*
 * A brand paired with a classification string.
 */
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContractsInterface
{
    public interface IMaterialBrandClassification
    {
        string BrandClassification { get; set; }
        Brand Brand { get; set; }
    }
}
