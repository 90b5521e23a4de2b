/*
 * A grade with its name, description and catalog name, plus primary and alternative lists of basic
 * material group info.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    public interface IGradeMaterialGroupInfo
    {
        string GradeName { get; set; }
        string GradeDescription { get; set; }
        List<IMaterialBasicInformation> PrimaryMaterialGroupInfos { get; set; }
        List<IMaterialBasicInformation> AltMaterialGroupInfos { get; set; }
        string CatalogName { get; set; }
    }
}
