/*
 * Contract for workpiece material data. It covers the material list and the active material, the
 * standard names and the materials per standard, the specifications of a material, the material
 * groups, and a map from grade to material-group info. Most lookups are filtered by brand, but the
 * optional brand parameters default in different ways.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Services
{
    public interface IWorkpieceMaterialService
    {
        IList<IMaterialDescription> Materials { get; }
        IMaterialDescription ActiveMaterial { get; set; }
        /// <summary>
        /// If the brand is omitted it becomes default(Brand), the enum's zero member, not "no
        /// brand".
        /// </summary>
        IList<string> GetMaterialStandardNames(Brand brand = default(Brand));
        IDictionary<string, IList<IGradeMaterialGroupInfo>> GradeToMaterialsMap { get; }
        IList<IToolMaterial> GetMaterialByStandard(string standard, Brand brand);
        IList<IMaterialNumberItem> GetMaterialSpecification(IToolMaterial material, Brand brand);
        /// <summary>
        /// Here null stands for "no brand given", unlike GetMaterialStandardNames, which falls back
        /// to default(Brand).
        /// </summary>
        IList<IMaterialDescription> GetMaterialGroups(Brand? brand = null);
        IList<IGradeMaterialGroupInfo> GetMaterialGroupInformation(string grade, IList<long> objectIds);
    }

    /// <summary>
    /// Handler that receives the grades as one string.
    /// </summary>
    public delegate void StringEventHandler(string grades);
}
