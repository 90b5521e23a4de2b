/*
 * Declares a client contract that extends IMaterialServiceClient with feed-and-speed calculations
 * for a tool assembly and with workpiece material lookups by brand, standard, name or hardness
 * range. Most members take IApplicationSettings as their first argument, so each call carries the
 * caller's settings instead of the contract holding any.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.RemoteWrapper
{
    public interface IMaterialServiceClientWrapper : IMaterialServiceClient
    {
        /// <summary>
        /// Both compute methods share one signature and return type, so a caller switching between
        /// them changes only the method name.
        /// </summary>
        IFeedAndSpeedInfo ComputeAndSaveFeedsAndSpeedsRelatedInfo(IApplicationSettings applicationSettings, IToolAssembly assembly);
        IFeedAndSpeedInfo ComputeFeedsAndSpeedsRelatedInfo(IApplicationSettings applicationSettings, IToolAssembly assembly);
        /// <summary>
        /// groupFilter defaults to null. This method and GetMaterialByStandards are the only
        /// members here that take no IApplicationSettings.
        /// </summary>
        IList<IMaterialDescription> FindWorkpieceMaterials(Brand brand, string groupFilter = null);
        IFeedAndSpeedDefaults GetDefaultsForFeedAndSpeed(IApplicationSettings applicationSettings, IToolAssembly assembly);
        IFeedAndSpeedCalculationInfo GetFeedAndSpeedCalulationInformation(IApplicationSettings applicationSettings, IToolAssembly assembly, Units unit);
        IList<IFeedAndSpeedInfo> GetFeedAndSpeedInformationForAssembly(IApplicationSettings applicationSettings, IToolAssembly assembly, Dictionary<string, string> machineParameters);
        /// <summary>
        /// brand defaults to Brand.AllBrands, as it does in GetMaterialStandardNames.
        /// </summary>
        IList<string> GetMaterialByStandards(string standard, Brand brand = Brand.AllBrands);
        IList<IGradeMaterialGroupInfo> GetMaterialGroupInformation(IApplicationSettings applicationSettings, string gradeFilter, IList<long> objectIds);
        /// <summary>
        /// Hardness limits are decimals that only mean something together with their HardnessScale.
        /// GetSpecifiedMaterialDescriptions takes the same low, high and scale trio.
        /// </summary>
        IList<int> GetMaterialSpecificationNumber(IApplicationSettings applicationSettings, string standard, string materialName, decimal hardnessLowLimit, decimal hardnessHighLimit, HardnessScale hardnessScale);
        IList<string> GetMaterialStandardNames(IApplicationSettings applicationSettings, Brand brand = Brand.AllBrands);
        IList<IMaterialDescription> GetSpecifiedMaterialDescriptions(IApplicationSettings applicationSettings, string materialStandard, string materialName, Brand brand, decimal hardnessLowLimit, decimal hardnessHighLimit, HardnessScale hardnessScale);
        IList<IMaterialDescription> GetSupportedFeedAndSpeedMaterialsForAssembly(IApplicationSettings applicationSettings, long assemblyId, Brand brand);
        IList<IMaterialDescription> GetSupportedMaterialsForAssembly(IApplicationSettings applicationSettings, long assemblyId, Brand brand);
    }
}
