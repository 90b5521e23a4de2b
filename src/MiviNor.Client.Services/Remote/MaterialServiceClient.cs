/*
 * Client-side proxy for the remote material service. Each public method builds one request and
 * sends it through the shared WebAccessor to the address given by ServiceName. The GET methods
 * encode their inputs as a query string that starts from the caller's CurrentQueryContext, often
 * with the brand list replaced by a single brand. The feed-and-speed methods instead POST a
 * request body and pass an optional callback to the accessor. One method does not call this
 * service at all: it sends a free-form value query through the client's DataServiceClient, using
 * the settings captured at construction.
 */
namespace MiviNor.Client.Services.Remote
{
    using MiviNor.Client.ServicesInterface.Remote;
    using MiviNor.Client.ServicesInterface.Settings;
    using MiviNor.Common.Core.ThreadSafeCollections;
    using MiviNor.Common.DrateDex;
    using MiviNor.Common.DrateDex.Property;
    using MiviNor.DataContracts;
    using MiviNor.DataContracts.FeedAndSpeed;
    using MiviNor.DataContractsInterface;
    using MiviNor.DataContractsInterface.FeedAndSpeed;
    using MiviNor.Enumerations.Config;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Enumerations.Enum;
    using MiviNor.Enumerations.Oav;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Wraps the remote material service at "/Material.svc"; every call routes failures through
    /// MiviNorClient.WrapException, so callers see only wrapped exceptions.
    /// </summary>
    public class MaterialServiceClient : ServiceClient, IMaterialServiceClient
    {
        /// <summary>
        /// Settings captured at construction. Only ListMaterialNamesByMaterialStandard reads them;
        /// every other method uses the settings its caller passes in.
        /// </summary>
        private IApplicationSettings CurrentSettings { get; set; }

        /// <summary>
        /// The base constructor fixes the service location to "/Material.svc", so each request goes
        /// to the client's active base URI followed by that path.
        /// </summary>
        public MaterialServiceClient(
            IMiviNorClient miviNorClient,
            IApplicationSettings currentSettings
            )
            : base(miviNorClient, "/Material.svc")
        {
            CurrentSettings = currentSettings;
        }

        // GET /ListGradeMaterialGroupInfos
        // GET /ListGradeMaterialGroupInfos?objectIds
        public IList<IGradeMaterialGroupInfo> ListGradeMaterialGroupInfos(IApplicationSettings applicationSettings, string gradeFilter, IList<long> objectIds)
        {
            try
            {
                // The objectIds list is added to a query string seeded from the caller's current
                // query context, and the response is read back as a list of group infos.
                return
                    this.WebAccessor
                    .GetEnumerable<IGradeMaterialGroupInfo>(
                        this.ServiceName,
                        "ListGradeMaterialGroupInfos",
                        new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                        .AddObjectIds(objectIds)
                        .ToString()
                    );
            }
            catch (Exception ex)
            {
                // Any exception is wrapped here, whether it comes from building the query string
                // (for example null settings) or from the request itself; every method below
                // follows the same pattern.
                throw MiviNorClient.WrapException(ex);
            }
        }

        // GET /ListMaterialBrandClassifications
        public IList<IMaterialBrandClassification> ListMaterialBrandClassifications()
        {
            try
            {
                // Passing null as the query string sends the request with no parameters, so,
                // unlike the other GET methods here, no query context or brand is sent.
                return
                    this.WebAccessor
                    .GetEnumerable<IMaterialBrandClassification>(
                        this.ServiceName,
                        "ListMaterialBrandClassifications",
                        null
                    );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        // GET /ConvertMaterialBetweenBrands?materialCodesCsv&fromBrand&toBrand
        public IList<string> ConvertMaterialBetweenBrands(
            IApplicationSettings applicationSettings,
            Enumerations.Enum.Brand fromBrand,
            string materialCodesCsv,
            Enumerations.Enum.Brand toBrand)
        {
            try
            {
                // The source brand, the target brand and the material codes go into the query
                // string on top of the current query context; the codes travel as one
                // comma-separated string rather than as a list.
                return
                    this.WebAccessor
                    .GetEnumerable<string>(
                        this.ServiceName,
                        "ConvertMaterialBetweenBrands",
                        new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                        .AddFromBrand(fromBrand)
                        .AddToBrand(toBrand)
                        .AddMaterialCodesCsv(materialCodesCsv)
                        .ToString()
                    );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        // GET /ListMaterialIds
        public IList<int> ListMaterialIds(
            IApplicationSettings applicationSettings,
            string materialStandard,
            string materialName,
            decimal hardnessLowLimit,
            decimal hardnessHighLimit,
            HardnessScale hardnessScale)
        {
            try
            {
                // The hardness scale is sent as the enum's name via ToString, while both hardness
                // limits are handed to the builder as decimals; the response is read as a list of
                // material ids.
                return
                    this.WebAccessor
                    .GetEnumerable<int>(
                        this.ServiceName,
                        "ListMaterialIds",
                        new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                        .AddMaterialStandard(materialStandard)
                        .AddMaterialName(materialName)
                        .AddHardnessLowLimit(hardnessLowLimit)
                        .AddHardnessHighLimit(hardnessHighLimit)
                        .AddHardnessScale(hardnessScale.ToString())
                        .ToString()
                    );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        // GET /ListMaterialDescriptionByMaterialId?materialId
        public IList<IMaterialDescription> ListMaterialDescriptionByMaterialId(
            IApplicationSettings applicationSettings,
            string materialStandard,
            string materialName,
            int materialId)
        {
            try
            {
                // Requests descriptions for one material id, sending the standard and name
                // alongside it, all on top of the caller's current query context.
                return
                    this.WebAccessor
                    .GetEnumerable<IMaterialDescription>(
                        this.ServiceName,
                        "ListMaterialDescriptionByMaterialId",
                        new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                        .AddMaterialStandard(materialStandard)
                        .AddMaterialName(materialName)
                        .AddMaterialId(materialId)
                        .ToString()
                    );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        // GET /ListMaterialDescriptionByMaterialIds?materialStandard&materialName&brand&hardnessLowLimit&hardnessHighLimit&hardnessScale
        public IList<IMaterialDescription> ListMaterialDescriptionByMaterialStandardAndNames(
            IApplicationSettings applicationSettings,
            string materialStandard,
            string materialName,
            Brand brand,
            decimal hardnessLowLimit,
            decimal hardnessHighLimit,
            HardnessScale hardnessScale)
        {
            try
            {
                // Calls the ListMaterialDescriptionByMaterialIds endpoint. The query context is
                // rebuilt with a one-element brand list, so the request names the given brand
                // instead of the brands in the caller's settings.
                return
                    this.WebAccessor
                    .GetEnumerable<IMaterialDescription>(
                        this.ServiceName,
                        "ListMaterialDescriptionByMaterialIds",
                        new QueryStringBuilder(
                            new QueryContext(
                                applicationSettings.CurrentQueryContext,
                                new List<Brand>() { brand}
                            )
                        )
                        .AddMaterialStandard(materialStandard)
                        .AddMaterialName(materialName)
                        .AddHardnessLowLimit(hardnessLowLimit)
                        .AddHardnessHighLimit(hardnessHighLimit)
                        .AddHardnessScale(hardnessScale.ToString())
                        .ToString()
                    );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        // GET /ListMaterialDescription?groupIdFilterOrNull
        public IList<IMaterialDescription> ListMaterialDescription(
            IApplicationSettings applicationSettings,
            string groupIdFilterOrNull, Brand brand)
        {
            try
            {
                // The group filter is passed to the builder unchanged, null included. The
                // context's brands are replaced by the single brand given, held here in a
                // ListThreadSafe.
                return
                    this.WebAccessor
                    .GetEnumerable<IMaterialDescription>(
                        this.ServiceName,
                        "ListMaterialDescription",
                        new QueryStringBuilder(
                            new QueryContext(
                                applicationSettings.CurrentQueryContext,
                                new ListThreadSafe<Brand>() { brand}
                            )
                        )
                        .AddGroupIdFilter(groupIdFilterOrNull)
                        .ToString()
                    );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        // GET /ListFeedAndSpeedMaterialDescription?brand
        public IList<IMaterialDescription> ListFeedAndSpeedMaterialDescription(
            IApplicationSettings applicationSettings,
            Brand brand)
        {
            try
            {
                // Sends no parameters beyond the query context. The only thing that differs from
                // the caller's context is the brand, which replaces the context's brand list.
                return
                    this.WebAccessor
                    .GetEnumerable<IMaterialDescription>(
                        this.ServiceName,
                        "ListFeedAndSpeedMaterialDescription",
                        new QueryStringBuilder(
                            new QueryContext(
                                applicationSettings.CurrentQueryContext,
                                new ListThreadSafe<Brand>() { brand}
                            )
                        ).ToString()
                    );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        // GET /ListMaterialStandardNames
        public IList<string> ListMaterialStandardNames(Brand brand, IApplicationSettings applicationSettings)
        {
            try
            {
                // Brand.Undefined selects every brand of the current query context; for example, a
                // context holding two brands sends both. Any other value sends just that one
                // brand.
                List<Brand> selectedBrands = brand == Brand.Undefined ? applicationSettings.CurrentQueryContext.Brands : new List<Brand>() { brand };
                return
                    WebAccessor
                    .GetEnumerable<string>(
                        this.ServiceName,
                        "ListMaterialStandardNames",
                        new QueryStringBuilder(
                            new QueryContext(
                                applicationSettings.CurrentQueryContext,
                                selectedBrands
                            )
                        ).ToString()
                    );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Returns the values of the property whose column name is materialStandard. The query goes
        /// through DataServiceClient rather than the material service, and the brand
        /// (Brand.Undefined by default) is passed on with it.
        /// </summary>
        public IEnumerable<IObjectPropertyValue> ListMaterialNamesByMaterialStandard(string materialStandard, string materialNameFilterOrNull, Brand brand = Brand.Undefined)
        {
            try
            {
                // The standard name is resolved to a property id through the client's property
                // cache. That id then names both the filter column and the single property
                // requested.
                PropId propIdMaterialStandard = _miviNorClient.PropCache.GetPropIdByColNameElseUndefined(materialStandard);
                // Builds a like-filter on that column. For a property id of 42, a null or empty
                // filter gives [42] like '%', a pattern matching any value. The filter O'Brien%
                // gives [42] like 'O''Brien%': each single quote is doubled so it stays inside the
                // literal, and the caller's wildcards are kept.
                string filterClause = string.IsNullOrEmpty(materialNameFilterOrNull) ?
                    ("[" + ((int)propIdMaterialStandard).ToString() + "] like '%'") :
                    ("[" + ((int)propIdMaterialStandard).ToString() + "] like '" + materialNameFilterOrNull.Replace("'", "''") + "'");
                IPropertySpecList propSpecListGroupIdAndMatName = new PropertySpecList(propIdMaterialStandard);
                // Uses CurrentSettings from the constructor, not settings from a caller, and
                // searches with SearchBasis.OrganicObject.
                return
                    _miviNorClient.DataServiceClient
                    .GetValuesFreeForm(
                        CurrentSettings,
                        propSpecListGroupIdAndMatName,
                        filterClause,
                        SearchBasis.OrganicObject,
                        brand
                    );
            }
            catch (Exception ex)
            {
                // Also wraps failures of the property-cache lookup and of DataServiceClient,
                // because both run inside the try.
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Sends a POST with a null query string. The body carries the tool assembly id, the query
        /// context fields and the unit-conversion flag, and the optional callback is handed to the
        /// accessor with the request.
        /// </summary>
        public IFeedAndSpeedCalculationInfo GetFeedAndSpeedCalculationInfo(IApplicationSettings applicationSettings, Brand brand, long toolAssemblyId, Units units, bool convertToQueryContextUnits = false, OnResult<IFeedAndSpeedCalculationInfo> cb = null)
        {
            try
            {
                // Copies the current query context with the brand list replaced by the given brand
                // and the units set from the units argument, so the request can differ from the
                // caller's settings in both.
                QueryContext qc = new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand>() { brand }, units: units);
                // This body type is shared with GetDefaultsForFeedAndSpeed. This call fills
                // ConvertToQueryContextUnits and leaves MaterialGroup unset, and
                // QueryContextFields is built from the adjusted context qc, not from the caller's
                // settings.
                GetFeedAndSpeedCalculationInfoAndDefaultContext calcParams = new GetFeedAndSpeedCalculationInfoAndDefaultContext()
                {
                    ToolAssemblyId = toolAssemblyId,
                    QueryContextFields = new QueryContextFields(qc),
                    ConvertToQueryContextUnits = convertToQueryContextUnits
                };
                return
                    this.WebAccessor
                    .Post<GetFeedAndSpeedCalculationInfoAndDefaultContext, IFeedAndSpeedCalculationInfo>(
                        this.ServiceName,
                        "GetFeedAndSpeedCalculationInfo",
                        null,
                        calcParams,
                        cb
                     );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Same request shape as GetFeedAndSpeedCalculationInfo, posted to
        /// GetDefaultsForFeedAndSpeed. Here the body carries the material group instead of the
        /// conversion flag, and the response is read as IFeedAndSpeedDefaults.
        /// </summary>
        public IFeedAndSpeedDefaults GetDefaultsForFeedAndSpeed(IApplicationSettings applicationSettings, Brand brand, Units units, long toolAssemblyId, string matGroup, OnResult<IFeedAndSpeedDefaults> cb = null)
        {
            try
            {
                QueryContext qc = new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand>() { brand}, units: units);
                GetFeedAndSpeedCalculationInfoAndDefaultContext calcParams = new GetFeedAndSpeedCalculationInfoAndDefaultContext()
                {
                    ToolAssemblyId = toolAssemblyId,
                    QueryContextFields = new QueryContextFields(qc),
                    MaterialGroup = matGroup
                };
                return
                    this.WebAccessor
                    .Post<GetFeedAndSpeedCalculationInfoAndDefaultContext, IFeedAndSpeedDefaults>(
                        this.ServiceName,
                        "GetDefaultsForFeedAndSpeed",
                        null,
                        calcParams,
                        cb
                     );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Posts the caller's FeedAndSpeedDataInput as the body with no further changes. It differs
        /// from ComputeSpeedAndMrrInfo only in the endpoint name.
        /// </summary>
        public IFeedAndSpeedInfo ComputeSpeedAndMrrInfoWithSave(FeedAndSpeedDataInput dataInput, OnResult<IFeedAndSpeedInfo> cb = null)
        {
            try
            {
                return
                    this.WebAccessor
                    .Post<FeedAndSpeedDataInput, IFeedAndSpeedInfo>(
                        this.ServiceName,
                        "ComputeSpeedAndMrrInfoWithSave",
                        null,
                        dataInput,
                        cb
                     );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Same input, result type and callback handling as ComputeSpeedAndMrrInfoWithSave, sent to
        /// the ComputeSpeedAndMrrInfo endpoint instead.
        /// </summary>
        public IFeedAndSpeedInfo ComputeSpeedAndMrrInfo(FeedAndSpeedDataInput dataInput, OnResult<IFeedAndSpeedInfo> cb = null)
        {
            try
            {
                return
                    this.WebAccessor
                    .Post<FeedAndSpeedDataInput, IFeedAndSpeedInfo>(
                        this.ServiceName,
                        "ComputeSpeedAndMrrInfo",
                        null,
                        dataInput,
                        cb
                     );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Posts the same input type but reads the response as a list of IFeedAndSpeedInfo, and the
        /// callback, if given, is typed for that list.
        /// </summary>
        public IList<IFeedAndSpeedInfo> ListFeedAndSpeedInfoForToolAssembly(FeedAndSpeedDataInput dataInput, OnResult<IList<IFeedAndSpeedInfo>> cb = null)
        {
            try
            {
                return
                    this.WebAccessor
                    .Post<FeedAndSpeedDataInput, IList<IFeedAndSpeedInfo>>(
                        this.ServiceName,
                        "ListFeedAndSpeedInfoForToolAssembly",
                        null,
                        dataInput,
                        cb
                     );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }
    }
}
