/*
 * Serves material lists and feed-and-speed calculations, mostly by calling the inherited
 * MaterialServiceClient methods and reshaping what they return. Material description lists are
 * cached per brand in the client state's BrandCatalogsManager, which is filled on first request.
 * The feed-and-speed methods read a tool assembly's FeedsAndSpeedsDataModel and choose a brand:
 * the assembly's first brand, or the settings' current brand when it has none. They call the base
 * service and then turn each result's ObjectPropertyValues into extended properties using the
 * shared client's PropCache. Several list methods copy the base results and wrap them read-only.
 */
using System.Collections.Generic;
using System.Linq;

using MiviNor.Client.Services.Proxy;
using MiviNor.Client.Services.Remote;
using MiviNor.Client.Services.Utility;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.Common.RuleEngineCommonInfrastructure;
using MiviNor.Common.DrateDex;
using MiviNor.DataContracts;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Client.Services.RemoteWrapper
{
    /// <summary>
    /// MaterialServiceClient wrapper
    /// </summary>
    public class MaterialServiceClientWrapper : MaterialServiceClient, IMaterialServiceClientWrapper
    {
        #region Members

        /// <summary>
        /// Client state whose BrandCatalogsManager holds the per-brand material descriptions; it is
        /// set once in the constructor and read by GetMaterialDescriptionsList.
        /// </summary>
        private IToolSelectionClient _clientState;

        #endregion Members

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="clientState"></param>
        /// <param name="miviNorClient"></param>
        /// <param name="currentSettings"></param>
        public MaterialServiceClientWrapper(IToolSelectionClient clientState, IMiviNorClient miviNorClient, IApplicationSettings currentSettings)
            : base(miviNorClient, currentSettings)
        {
            _clientState = clientState;
        }

        #endregion Constructor

        #region Members

        /// <summary>
        /// Get materials for an assembly
        /// </summary>
        /// <param name="applicationSettings"></param>
        /// <param name="assemblyId"></param>
        /// <param name="brand"></param>
        /// <returns></returns>
        public IList<IMaterialDescription> GetSupportedMaterialsForAssembly(IApplicationSettings applicationSettings, long assemblyId, Brand brand)
        {
            // The result depends only on brand, since the list comes from the brand catalog cache
            // through GetMaterialDescriptionsList with no group filter.
            return GetMaterialDescriptionsList(brand);
        }

        public IList<IMaterialDescription> GetSupportedFeedAndSpeedMaterialsForAssembly(IApplicationSettings applicationSettings, long assemblyId, Brand brand)
        {
            // Unlike the other material lists, this goes straight to the inherited
            // ListFeedAndSpeedMaterialDescription and skips the brand catalog cache.
            return ListFeedAndSpeedMaterialDescription(applicationSettings, brand);
        }

        public IList<IMaterialDescription> FindWorkpieceMaterials(Brand brand, string groupFilter)
        {
            // The filter takes effect only when it triggers the first load for this brand; see
            // GetMaterialDescriptionsList.
            return GetMaterialDescriptionsList(brand, groupFilter);
        }

        /// <summary>
        ///  Get list of material description from client catalog for Brand
        ///  Load material description to client brand catalog if not avalaible
        /// </summary>
        /// <param name="brand"></param>
        /// <param name="groupFilter"></param>
        /// <returns></returns>
        public IList<IMaterialDescription> GetMaterialDescriptionsList(Brand brand, string groupFilter = null)
        {
            // Loading happens only the first time a brand is asked for, and groupFilter is passed
            // only to that load. For example, a first call with filter "P" loads with that filter,
            // and a later call with null skips loading and returns whatever the manager already
            // stored.
            if (!_clientState.BrandCatalogsManager.IsBrandMaterialDescriptionsLoaded(brand))
            {
                _clientState.BrandCatalogsManager.LoadMaterialDescriptions(brand, groupFilter);
            }

            return _clientState.BrandCatalogsManager.GetMaterialDescriptions(brand);
        }

        public IList<string> GetMaterialStandardNames(IApplicationSettings applicationSettings, Brand brand = Brand.AllBrands)
        {
            // Distinct drops repeated standard names returned by the base call, keeping first-seen
            // order, and the result is wrapped with AsReadOnly, so callers cannot add or remove
            // entries.
            var materialStandardNames = ListMaterialStandardNames(brand, applicationSettings).Distinct();

            return materialStandardNames.ToList().AsReadOnly();
        }

        public IList<string> GetMaterialByStandards(string standard, Brand brand = Brand.AllBrands)
        {
            // First get records from the catalog, then select distinct material Names, sort them and return the sorted list
            IEnumerable<string> materials = ListMaterialNamesByMaterialStandard(standard, null, brand).
                Select(p=>p.StringValue).Distinct().OrderBy(q=>q);

            // ToList runs the sorted query once, so the returned read-only list is a fixed
            // snapshot and the sort is not repeated each time it is enumerated.
            return materials.ToList<string>().AsReadOnly();
        }

        public IList<IGradeMaterialGroupInfo> GetMaterialGroupInformation(IApplicationSettings applicationSettings, string gradeFilter,
            IList<long> objectIds)
        {
            // Copies the base results and wraps them read-only; gradeFilter and objectIds are
            // forwarded unchanged.
            return ListGradeMaterialGroupInfos(applicationSettings, gradeFilter, objectIds).ToList().AsReadOnly();
        }

        public IList<int> GetMaterialSpecificationNumber(IApplicationSettings applicationSettings, string standard, string materialName,
          decimal hardnessLowLimit, decimal hardnessHighLimit, HardnessScale hardnessScale)
        {
            // The hardness range and scale go to the base call as given, and the ids come back in
            // a plain modifiable list, not a read-only one.
            return ListMaterialIds(applicationSettings, standard, materialName, hardnessLowLimit, hardnessHighLimit,
                hardnessScale).ToList<int>();
        }

        public IList<IMaterialDescription> GetSpecifiedMaterialDescriptions(IApplicationSettings applicationSettings,
            string materialStandard, string materialName, Brand brand, decimal hardnessLowLimit, decimal hardnessHighLimit, HardnessScale hardnessScale)
        {
            // Forwards every filter to the base call and copies the results into a new modifiable
            // list.
            return ListMaterialDescriptionByMaterialStandardAndNames(applicationSettings, materialStandard, materialName,
                            brand, hardnessLowLimit, hardnessHighLimit, hardnessScale).ToList<IMaterialDescription>();
        }

        /// <summary>
        /// Get Feed and Speed related Info
        /// </summary>
        /// <param name="applicationSettings"></param>
        /// <param name="assembly"></param>
        /// <returns></returns>
        public IFeedAndSpeedInfo ComputeFeedsAndSpeedsRelatedInfo(IApplicationSettings applicationSettings, IToolAssembly assembly)
        {
            // The input is null when the assembly, its data model or the model's Info is missing,
            // and it is passed on as is.
            var input = GetFeedAndSpeedDataInput(applicationSettings, assembly);
            IFeedAndSpeedInfo data = ComputeSpeedAndMrrInfo(input);

            if (data != null)
            {
                // Replaces the returned property values with extended ones resolved through the
                // shared client's property cache.
                data.ObjectPropertyValues = DataTransferHelper.ToExtendedPropertyList(data.ObjectPropertyValues,
                    _miviNorClient.PropCache);
            }

            return data;
        }

        /// <summary>
        /// Get Feed and Speed related calculation results & save to MC database.
        /// </summary>
        /// <param name="applicationSettings"></param>
        /// <param name="assembly"></param>
        /// <returns></returns>
        public IFeedAndSpeedInfo ComputeAndSaveFeedsAndSpeedsRelatedInfo(IApplicationSettings applicationSettings, IToolAssembly assembly)
        {
            var input = GetFeedAndSpeedDataInput(applicationSettings, assembly);
            // Follows the same path as ComputeFeedsAndSpeedsRelatedInfo; only the inherited call
            // differs, being the variant that also saves.
            IFeedAndSpeedInfo data = ComputeSpeedAndMrrInfoWithSave(input);

            if (data != null)
            {
                data.ObjectPropertyValues = DataTransferHelper.ToExtendedPropertyList(data.ObjectPropertyValues,
                    _miviNorClient.PropCache);
            }

            return data;
        }

        /// <summary>
        /// Builds the service request from an assembly, or returns null when the data it needs is
        /// absent.
        /// </summary>
        private FeedAndSpeedDataInput GetFeedAndSpeedDataInput(IApplicationSettings applicationSettings, IToolAssembly assembly)
        {
            // assembly is tested first so the following member accesses are reached only on a
            // non-null assembly.
            if (assembly == null || assembly.FeedsAndSpeedsDataModel == null ||
                    assembly.FeedsAndSpeedsDataModel.Info == null)
            {
                return null;
            }

            // If the assembly lists several brands, only the first is used; with an empty list,
            // CurrentBrand from the settings is used instead.
            Brand brand = assembly.Info.Brands.Any() ? assembly.Info.Brands.First() : applicationSettings.CurrentBrand;

            string machParms;
            string machVals;
            // Flattens the machine parameter table into two comma-separated strings, one of
            // parameter names and one of values, for the Csv fields below.
            RuleEngineUtil.ConvertTableToPairOfStrings(
                assembly.FeedsAndSpeedsDataModel.MachineParameters, RuleEngineUtil.Comma, out machParms, out machVals);

            return new FeedAndSpeedDataInput
            {
                FeedAndSpeedCalculationInput = assembly.FeedsAndSpeedsDataModel.FeedAndSpeedCalculationInput,
                QueryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext,
                                         new ListThreadSafe<Brand> { brand }, null, null, assembly.FeedsAndSpeedsDataModel.Unit, null)),
                NcMachParmNamesCsv = machParms,
                NcMachParmValuesCsv = machVals
            };
        }

        /// <summary>
        /// Get Defaults for cutting tool axial & radial depth ratios, materials & machines.
        /// </summary>
        /// <param name="applicationSettings"></param>
        /// <param name="assembly"></param>
        /// <returns></returns>
        public IFeedAndSpeedDefaults GetDefaultsForFeedAndSpeed(IApplicationSettings applicationSettings, IToolAssembly assembly)
        {
            var brand = assembly.Info.Brands.Any() ? assembly.Info.Brands.First() : applicationSettings.CurrentBrand;

            // The material group is read through null-conditional steps, so a missing data model,
            // material or material info yields a null group rather than an exception at that
            // point.
            var data = GetDefaultsForFeedAndSpeed(applicationSettings, brand, assembly.FeedsAndSpeedsDataModel.Unit,
                                assembly.Info.Id, assembly.FeedsAndSpeedsDataModel?.Material?.Info?.MaterialGroup, null);

            // Conversion runs only when a result came back and it carries property values.
            if (data?.ObjectPropertyValues != null)
            {
                data.ObjectPropertyValues = DataTransferHelper.ToExtendedPropertyList(data.ObjectPropertyValues,
                    _miviNorClient.PropCache);
            }

            return data;
        }

        /// <summary>
        /// Get Feed and Speed calculation info associated with ToolAssembly.
        /// </summary>
        /// <param name="applicationSettings"></param>
        /// <param name="assembly"></param>
        /// <param name="unit">the units the information is asked in</param>
        /// <returns></returns>
        public IFeedAndSpeedCalculationInfo GetFeedAndSpeedCalulationInformation(IApplicationSettings applicationSettings, IToolAssembly assembly, Units unit)
        {
            Brand cuttingToolBrand = assembly.Info.Brands.Any() ? assembly.Info.Brands.First() : applicationSettings.CurrentBrand;

            // The caller's unit is used here, not the data model's unit as in the other
            // feed-and-speed methods.
            var feedAndSpeedCalculationInfo = GetFeedAndSpeedCalculationInfo(applicationSettings, cuttingToolBrand, assembly.Info.Id, unit);

            // Property values are converted only when present; otherwise the result is returned
            // unchanged.
            if (feedAndSpeedCalculationInfo.ObjectPropertyValues != null)
            {
                feedAndSpeedCalculationInfo.ObjectPropertyValues = DataTransferHelper.ToExtendedPropertyList(feedAndSpeedCalculationInfo.ObjectPropertyValues,
                                      _miviNorClient.PropCache);
            }

            return feedAndSpeedCalculationInfo;
        }

        /// <summary>
        /// Get Feed and Speed related calculation results for selected settings.
        /// </summary>
        /// <param name="applicationSettings"></param>
        /// <param name="assembly"></param>
        /// <param name="machineParameters"></param>
        /// <returns></returns>
        public IList<IFeedAndSpeedInfo> GetFeedAndSpeedInformationForAssembly(IApplicationSettings applicationSettings,
            IToolAssembly assembly, Dictionary<string, string> machineParameters)
        {
            // Returns null, not an empty list, for a missing assembly or data model, so callers
            // must check for null.
            if (assembly == null || assembly.FeedsAndSpeedsDataModel == null)
                return null;

            IList<IFeedAndSpeedInfo> datum = null;


            // The request is built the same way as in GetFeedAndSpeedDataInput, but this method
            // does not require FeedsAndSpeedsDataModel.Info.
            Brand brand = assembly.Info.Brands.Any() ? assembly.Info.Brands.First() : applicationSettings.CurrentBrand;

            string machParms;
            string machVals;
            RuleEngineUtil.ConvertTableToPairOfStrings(
                assembly.FeedsAndSpeedsDataModel.MachineParameters, RuleEngineUtil.Comma, out machParms, out machVals);

            FeedAndSpeedDataInput input = new FeedAndSpeedDataInput
            {
                FeedAndSpeedCalculationInput = assembly.FeedsAndSpeedsDataModel.FeedAndSpeedCalculationInput,
                QueryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext,
                                         new ListThreadSafe<Brand> { brand }, null, null, assembly.FeedsAndSpeedsDataModel.Unit, null)),
                NcMachParmNamesCsv = machParms,
                NcMachParmValuesCsv = machVals
            };

            // The base result may be null or empty; either is returned unchanged after the loop
            // below is skipped.
            datum = ListFeedAndSpeedInfoForToolAssembly(input);

            if(datum != null && datum.Any())
            {
                // Each item is converted in place, and items whose property values are null are
                // left as they are.
                foreach(IFeedAndSpeedInfo d in datum)
                {
                    if (d.ObjectPropertyValues != null)
                    {
                        d.ObjectPropertyValues = DataTransferHelper.ToExtendedPropertyList(d.ObjectPropertyValues,
                                              _miviNorClient.PropCache);
                    }
                }
            }
         
            return datum;
        }

        #endregion Members
    }
}
