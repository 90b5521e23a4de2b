using System.Collections.Generic;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.Provider;

namespace MiviNor.API.Provider
{
    /// <summary>
    /// Provides Material Information to the Material View Model.
    /// </summary>
    public class MaterialProvider : IMaterialProvider
    {
        /// <summary>
        /// Material and feed and speed calls all go through this one client.
        /// </summary>
        private readonly IMaterialServiceClientWrapper _materialServiceClient;
        private readonly IApplicationSettings _applicationSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="MaterialProvider"/> class.
        /// </summary>
        /// <param name="materialServiceClient">The material service client.</param>
        /// <param name="applicationSettings">The application settings.</param>
        public MaterialProvider(IMaterialServiceClientWrapper materialServiceClient, IApplicationSettings applicationSettings)
        {
            _materialServiceClient = materialServiceClient;
            _applicationSettings = applicationSettings;
        }

        /// <summary>
        /// Gets the material groups.
        /// </summary>
        /// <param name="brand">The brand to find material groups for.</param>
        /// <returns></returns>
        public IList<IMaterialDescription> GetMaterialGroups(Brand? brand)
        {
            // A null brand falls back to the brand in the current settings, so callers can omit it
            // to mean the active brand.
            return _materialServiceClient.FindWorkpieceMaterials(brand ?? _applicationSettings.CurrentBrand);
        }

        /// <summary>
        /// Gets the material standard names.
        /// </summary>
        /// <returns>Material standard names</returns>
        public IList<string> GetMaterialStandards(Brand brand)
        {
            // Unlike GetMaterialGroups, the brand here is required and never defaulted.
            return _materialServiceClient.GetMaterialStandardNames(_applicationSettings, brand);
        }

        /// <summary>
        /// Gets the materials for specified material standard.
        /// </summary>
        /// <param name="standard">The standard.</param>
        /// <param name="brand"></param>
        /// <returns></returns>
        public IList<string> GetMaterialsByStandard(string standard, Brand brand)
        {
            // This call does not pass the settings, unlike most others in this class.
            return _materialServiceClient.GetMaterialByStandards(standard, brand);
        }

        /// <summary>
        /// Gets the material specification.
        /// </summary>
        /// <param name="materialStandard">The material standard.</param>
        /// <param name="materialName">The material name.</param>
        /// <param name="hardnessLowLimit"></param>
        /// <param name="hardnessHighLimit"></param>
        /// <param name="hardnessScale"></param>
        public IList<int> GetMaterialSpecification(string materialStandard, string materialName, decimal hardnessLowLimit,decimal hardnessHighLimit,HardnessScale hardnessScale)
        {
            // Hardness limits and scale narrow the match; the result is a list of specification
            // numbers, possibly empty.
            return _materialServiceClient.GetMaterialSpecificationNumber(_applicationSettings, materialStandard, materialName, hardnessLowLimit, hardnessHighLimit, hardnessScale);
        }

        /// <summary>
        /// Gets the material description given material standard and name.
        /// </summary>
        /// <param name="materialStandard">The material standard.</param>
        /// <param name="materialName">Name of the material.</param>
        /// <param name="brand">brand to find material description for.</param>
        /// <param name="hardnessLowLimit"></param>
        /// <param name="hardnessHighLimit"></param>
        /// <param name="hardnessScale"></param>
        /// <returns></returns>
        public IList<IMaterialDescription> GetMaterialDescription(string materialStandard, string materialName,
            Brand brand, decimal hardnessLowLimit, decimal hardnessHighLimit, HardnessScale hardnessScale)
        {
           return _materialServiceClient.GetSpecifiedMaterialDescriptions(_applicationSettings, materialStandard, materialName, brand, hardnessLowLimit, hardnessHighLimit, hardnessScale);
        }

        /// <summary>
        /// Gets the grade material groups.
        /// </summary>
        /// <param name="grade">The grade.</param>
        /// <param name="objectIds">The objects for which we need material group.</param>
        /// <returns>List of IGradeMaterialGroupInfos</returns>
        public IList<IGradeMaterialGroupInfo> GetMaterialGroupInformation(string grade, IList<long> objectIds)
        {
            return _materialServiceClient.GetMaterialGroupInformation(_applicationSettings, grade, objectIds);
        }

        /// <summary>
        ///  Get the material descriptions for an assembly for a given brand
        /// </summary>
        /// <param name="assembly">the assembly</param>
        /// <param name="brand">the brand</param>
        /// <returns>the materials</returns>
        public IList<IMaterialDescription> GetMaterialsForAssembly(IToolAssembly assembly, Brand brand)
        {
            // Throws a NullReferenceException if the assembly or its Info is null, since no check
            // is made.
            return _materialServiceClient.GetSupportedMaterialsForAssembly(_applicationSettings, assembly.Info.Id, brand);
        }

        /// <summary>
        /// Materials the with feed and speed.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <returns></returns>
        public IList<IMaterialDescription> GetFeedAndSpeedMaterialsForAssembly(IToolAssembly assembly)
        {
            // Only the first brand of the assembly is used; an assembly with an empty brand list
            // makes this throw.
            return _materialServiceClient.GetSupportedFeedAndSpeedMaterialsForAssembly(_applicationSettings, assembly.Info.Id, assembly.Info.Brands[0]);
        }

        /// <summary>
        /// Get the Feed and speed Information for an assembly
        /// </summary>
        /// <param name="assembly">the tool assembly to get Feed and speed Information for</param>
        /// <param name="machineParameters">List of machine parameters for which feed and speed is calculated.</param>
        /// <returns>the Feed and Speed Information</returns>
        public IList<IFeedAndSpeedInfo> GetFeedsAndSpeedsForAssembly(IToolAssembly assembly,Dictionary<string,string> machineParameters =null)
        {
            // A null parameter dictionary is forwarded as is; the service decides what that means.
            return _materialServiceClient.GetFeedAndSpeedInformationForAssembly(_applicationSettings, assembly, machineParameters);
        }

        /// <summary>
        /// Get information needed for the Feed and speed calculation for a given assembly.
        /// </summary>
        /// <param name="unit">the Units type</param>
        /// <param name="assembly">the tool assembly to get calculation information </param>
        /// <returns>the calculation information</returns>
        public IFeedAndSpeedCalculationInfo GetFeedsAndSpeedsCalculationInformation(Units unit, IToolAssembly assembly)
        {
            // Checked here so a missing assembly fails with a clear argument error instead of
            // inside the service call.
            if (assembly == null)
                throw new System.ArgumentNullException("assembly");
            return _materialServiceClient.GetFeedAndSpeedCalulationInformation(_applicationSettings, assembly, unit);
        }

        /// <summary>
        /// Get the computed Feed And Speed Related Information
        /// </summary>
        /// <param name="assembly"></param>
        /// <returns>the feed and speed information</returns>
        public IFeedAndSpeedInfo RecomputeFeedsAndSpeedsRelatedInfo(IToolAssembly assembly)
        {
            // Computes without saving; use RecomputeAndSaveFeedsAndSpeedsRelatedInfo to persist
            // the result.
            return _materialServiceClient.ComputeFeedsAndSpeedsRelatedInfo(_applicationSettings,assembly);
        }

        /// <summary>
        /// Recalculates the and save feeds and speeds related information.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <returns></returns>
        public IFeedAndSpeedInfo RecomputeAndSaveFeedsAndSpeedsRelatedInfo(IToolAssembly assembly)
        {
            // Same computation as RecomputeFeedsAndSpeedsRelatedInfo but the service also stores
            // it.
            return _materialServiceClient.ComputeAndSaveFeedsAndSpeedsRelatedInfo(_applicationSettings, assembly);
        }


        /// <summary>
        /// Gets the defaults for feed and speed.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <returns></returns>
        public IFeedAndSpeedDefaults GetDefaultsForFeedAndSpeed(IToolAssembly assembly)
        {           
                return _materialServiceClient.GetDefaultsForFeedAndSpeed(_applicationSettings, assembly);            
        }

    }
}
