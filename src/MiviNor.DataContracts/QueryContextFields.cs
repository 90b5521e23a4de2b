/*
 * Holds per-request query settings: language, unit system, brand list, staging-database switch and
 * search basis. It can be built by copying another instance or from a brand list with defaults,
 * and it can be rendered as an HTTP query string.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.Common.Core;
    using MiviNor.DataContractsInterface;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Enumerations.Enum;
    using MiviNor.Enumerations.Oav;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public partial class QueryContextFields : IQueryContextFields
    {
        [DataMember]
        public LanguageId LanguageId { get; set; }

        [DataMember]
        public Units Unit { get; set; }

        [DataMember]
        public List<Brand> Brands { get; set; }

        [DataMember]
        public bool UseStagingDatabase { get; set; }

        [DataMember]
        public SearchBasis SearchBasis { get; set; }

        public QueryContextFields(IQueryContextFields fields)
        {
            // CopyPropertiesTo from MiviNor.Common.Core fills this instance from the given fields.
            fields.CopyPropertiesTo(this);
        }

        /// <summary>
        /// Defaults are Units.Inch, English, UseStagingDatabase false and brand-grade search.
        /// ToList copies the brands, so later changes to the caller's list do not reach Brands, and
        /// a null list throws ArgumentNullException.
        /// </summary>
        public QueryContextFields(IList<Brand> brands, Units unit = Units.Inch, LanguageId languageId = LanguageId.English,
                                  bool useStagingDatabase = false, SearchBasis searchBasis = SearchBasis.ByBrandGrade)
        {
            Brands = brands.ToList();
            Unit = unit;
            LanguageId = languageId;
            UseStagingDatabase = useStagingDatabase;
            SearchBasis = searchBasis;
        }

        public string ToQueryString()
        {
            // HttpQueryStringBuilder from MiviNor.Common.Core decides the parameter names and
            // encoding.
            return Common.Core.Serialization.HttpQueryStringBuilder.ToQueryString(this);
        }
    }
}
