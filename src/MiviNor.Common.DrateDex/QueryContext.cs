#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;

#endregion

namespace MiviNor.Common.DrateDex
{
    /// <summary>
    /// Query parameters that date provider methods can use to resolve the dataset being targeted
    /// and what post query formatting needs to be done.
    /// </summary>
    public class QueryContext : IQueryContextFields
    {
        #region Instance Properties

        // Not const as is a dynamic function of brands and published by usage
        public PublisherId PublisherId {
            // The publisher is worked out from the first brand on first read and then cached;
            // Brands has only a private setter, so the cache cannot fall out of step through that
            // property. An empty brand list gives PublisherId.Unknown, and a null list also gives
            // it.
            get { return _publisherIdBackingStore ?? (_publisherIdBackingStore = GetPublisherIdOfFirstBrand(Brands)).Value; }
        }
        
        /// <summary>
        /// Unlike PublisherId this is rebuilt on each read, duplicate publishers are removed, and
        /// an empty brand list gives a one-item list holding default(PublisherId).
        /// </summary>
        public List<PublisherId> PublisherIds => Brands.Select(b => Converters.GetPublisherOfBrand(b)).Distinct().DefaultIfEmpty().ToList();

        /// <summary>
        /// Gets a value indicating whether the queried target of the request.
        /// </summary>
        public LanguageId LanguageId { get; set; }

        /// <summary>
        /// Gets a value indicating whether the desired units.
        /// </summary>
        public Units Unit
        {
            get; private set;
        }

        /// <summary>
        /// Gets a value indicating whether the targeted brands.
        /// </summary>
        public List<Brand> Brands
        {
            get; private set;
        }

        /// <summary>
        /// Gets a value indicating whether the target staging or main data.
        /// </summary>
        public Boolean UseStagingDatabase
        {
            get; private set;
        }

        /// <summary>
        /// Gets a value indicating whether the enabled two state or object level flag.
        /// </summary>
        public SearchBasis SearchBasis
        {
            get; private set;
        }
        #endregion Instance Properties

        #region Constructors

        /// <summary>
        /// Ctor given a set of brands, with a bunch of assumption about reduced context.
        /// </summary>
        public QueryContext(IEnumerable<Brand> brands)
        {
            // The sequence is copied, so later changes to it do not reach this context; a null
            // sequence throws.
            Brands = brands.ToList();
            LanguageId = LanguageId.UsEnglish;
            Unit = Units.MetricMm;
            UseStagingDatabase = false;
            SearchBasis = SearchBasis.None;
        }

        /// <summary>
        /// Creates a default instance of the QueryContext for the specified brands, search basis, LanguageId, Units, with option to query the staging database.
        /// </summary>
        public QueryContext(List<Brand> brands, SearchBasis searchBasis, LanguageId languageId, Units units, Boolean useStagingArea)
        {
            // The list is kept by reference, unlike the other constructors, so a caller changing
            // it later also changes Brands; the copy constructor shares its source's list this
            // way.
            Brands = brands;
            SearchBasis = searchBasis;
            LanguageId = languageId;
            Unit = units;
            UseStagingDatabase = useStagingArea;
        }

        /// <summary>
        /// Creates a default instance of QueryContext for the specified brands, LanguageId, Units, with option to query the staging database.
        /// </summary>
        public QueryContext(IEnumerable<Brand> brands, Units unit, Boolean useStagingDatabase)
        {
            Unit = unit;
            LanguageId = LanguageId.UsEnglish;
            UseStagingDatabase = useStagingDatabase;
            Brands = brands.ToList();
            SearchBasis = SearchBasis.None;
        }

        /// <summary>
        /// Creates a default instance of QueryContext for the specified brands, LanguageId, Units, with option to query the staging database.
        /// </summary>
        public QueryContext(Brand brand, Units unit = default(Units), Boolean useStagingDatabase = false)
        {
            // Unit defaults to default(Units), which need not be MetricMm as in the other
            // constructors.
            Unit = unit;
            LanguageId = LanguageId.UsEnglish;
            UseStagingDatabase = useStagingDatabase;
            Brands = new List<Brand>(1) { brand };
            SearchBasis = SearchBasis.None;
        }

        /// <summary>
        /// Creates a default instance of QueryContext for the specified brands, LanguageId, Units, with option to query the staging database.
        /// </summary>
        public QueryContext(IEnumerable<Brand> brands, LanguageId languageId, Units unit, Boolean useStagingDatabase)
            : this(brands, unit, useStagingDatabase)
        {
            // The chained constructor sets LanguageId to UsEnglish first; this replaces it.
            LanguageId = languageId;

        }

        /// <summary>
        /// Ctor given a single brand.
        /// </summary>
        public QueryContext(Brand brand, LanguageId languageId, Units unit, Boolean useStagingDatabase)
            : this(brand, unit, useStagingDatabase)
        {
            LanguageId = languageId;
        }

        /// <summary>
        /// Ctor given a CSV of brand enum types, e.g. "1" or "1,3,5".  If a query parameter is not supplied
        /// then the defaults for each are used. 
        /// </summary>
        public QueryContext(
            string brandList, string searchBasis, string language, string units, string useStagingArea,
            Brand brandDefault = Brand.Unknown,
            SearchBasis searchBasisDefault = SearchBasis.None,
            LanguageId languageIdDefault = LanguageId.UsEnglish,
            Units unitsDefault = Units.MetricMm,
            Boolean useStagingAreaDefault = false
            )
            : this(brandList, searchBasis, units, useStagingArea, brandDefault, searchBasisDefault, unitsDefault, useStagingAreaDefault)
        {
            // The base constructor has already set UsEnglish; the parsed language, or its default,
            // replaces it.
            LanguageId = CommonParseUtil.EnumFromString(language, ArgumentNames.Language, languageIdDefault);
    }

    /// <summary>
    /// Ctor given a CSV of brand enum types, e.g. "1" or "1,3,5".  If a query parameter is not supplied
    /// then the defaults for each are used. 
    /// </summary>
    public QueryContext(
            string brandList, string searchBasis, string units, string useStagingArea,
            Brand brandDefault = Brand.Unknown,
            SearchBasis searchBasisDefault = SearchBasis.None,
            Units unitsDefault = Units.MetricMm,
            Boolean useStagingAreaDefault = false)
        {
            LanguageId = LanguageId.UsEnglish;
            UseStagingDatabase = CommonParseUtil.ParseBoolean(useStagingArea, useStagingAreaDefault, ArgumentNames.UseStagingArea, "Argument");
            Unit = CommonParseUtil.EnumFromString(units, ArgumentNames.Units, unitsDefault);
            // An empty or missing brand CSV is expected to give an empty list, which the next step
            // fills.
            Brands = CommonParseUtil.EnumListFromStringOpt<Brand>(brandList, ArgumentNames.BrandList);

            // Treat empty lists as unspecified and add the default brand if none were indicated
            if (!Brands.Any())
            {
                // Brands then always holds at least one brand, possibly Brand.Unknown, so
                // PublisherId reads a real first brand.
                Brands.Add(brandDefault);
            }

            SearchBasis = CommonParseUtil.EnumFromString(searchBasis, ArgumentNames.SearchBasis, searchBasisDefault);
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public QueryContext(IQueryContextFields queryContextFields)
            : this(queryContextFields.Brands, queryContextFields.SearchBasis, queryContextFields.LanguageId, queryContextFields.Unit, queryContextFields.UseStagingDatabase)
        {
        }

        /// <summary>
        /// Copies the given context and replaces each part whose argument is not null.
        /// </summary>
        public QueryContext(IQueryContextFields queryContextFields, IEnumerable<Brand> brands = null, SearchBasis? searchBasis = null, LanguageId? languageId = null, Units? units = null, Boolean? useStagingDatabase = null)
            : this(queryContextFields)
        {
            Brands = brands?.ToList() ?? Brands;
            SearchBasis = searchBasis ?? SearchBasis;
            LanguageId = languageId ?? LanguageId;
            Unit = units ?? Unit;
            UseStagingDatabase = useStagingDatabase ?? UseStagingDatabase;
        }

        #endregion Constructors

        #region Cosntructor Helpers

        /// <summary>
        /// Gets the ToQueryString
        /// </summary>
        public override string ToString()
        {
            return ToQueryString();
        }

        /// <summary>
        /// A key made of every field, so contexts with equal fields give equal keys.
        /// </summary>
        public static string ToKeyString(IEnumerable<Brand> brands, LanguageId languageId, Units unit, Boolean useStagingDatabase, SearchBasis searchBasis)
        {
            return string.Join("|", string.Join(",", brands ?? Enumerable.Empty<Brand>()), languageId, unit, useStagingDatabase, searchBasis);
        }

        /// <summary>
        /// Gets the url query string for the instance
        /// </summary>
        public string ToQueryString()
        {
            return HttpQueryStringBuilder.ToQueryString(this);
        }

        /// <summary>
        /// Gets a sorted comma separated list of brand names
        /// </summary>
        public string GetBrandsCsv()
        {
            // The brands are sorted by numeric id but joined as enum names, so the order is not
            // alphabetical.
            return string.Join(",", Brands.OrderBy(b => (short)b));
        }

        /// <summary>
        /// Gets a sorted comma separated list of brand enum ids
        /// </summary>
        public string GetBrandIdsCsv()
        {
            return string.Join(",", Brands.Select(b => (short)b).OrderBy(b => b));
        }

        /// <summary>
        /// Gets the two state search basis query parameter of the two-state active vs all flag
        /// </summary>
        /// <returns>True if the search should be confined the active (adopted or confirmed objects only, False if all objects should be included (incuding retired), and null if the search basis query is None supplied</returns>
        public Boolean? GetSearchBasisAsActiveFlag()
        {
            return Converters.ConvertSearchBasisToActiveInactiveOpt(SearchBasis);
        }

        /// <summary>
        /// Gets PublisherId of first specified brand, or the given default if unspecified.
        /// </summary>
        public static PublisherId GetPublisherIdOfFirstBrand(IEnumerable<Brand> brands, PublisherId defaultIfNullOrEmpty = PublisherId.Unknown)
        {
            // A null or empty set gives the default instead of letting First throw.
            if (brands == null || !brands.Any())
            {
                return defaultIfNullOrEmpty;
            }

            return Converters.GetPublisherOfBrand(brands.First());
        }

        /// <summary>
        /// Enumerates an array of Brands to an array of their PublisherIDs.
        /// </summary>
        public static List<PublisherId> ListPublisherIdsOfBrands(List<Brand> brandList)
        {
            return Converters.ListPublisherIdsOfBrands(brandList);
        }

        #endregion

        #region Data

        private PublisherId? _publisherIdBackingStore;

        #endregion
    }
}
