/*
 * Basic material identity: id, standard, name, group and major group as strings, plus large and
 * small image ids.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IMaterialBasicInformation
    {
        string MaterialId { get; set; }
        string MaterialStandard { get; set; }
        string MaterialName { get; set; }
        string MaterialGroup { get; set; }
        string MajorMaterialGroup { get; set; }
        int LargeImageId { get; set; }
        int SmallImageId { get; set; }
    }
}
