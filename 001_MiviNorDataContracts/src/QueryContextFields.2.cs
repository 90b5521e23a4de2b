using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;
using MiviNor.Common;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Query scope: language, units, brands, staging database and search basis.
    /// </summary>
    [DataContract(Namespace = Finals.Namespace)]
    public class QueryContextFields : IQueryContextFields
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

        /// <summary>
        /// Copies properties from another implementation by way of CopyPropertiesTo.
        /// </summary>
        public QueryContextFields(IQueryContextFields fields)
        {
            fields.CopyPropertiesTo(this);
        }

        public QueryContextFields(IList<Brand> brands
          , Units unit = Units.NotSpecified
          , LanguageId languageId = LanguageId.Invariant
          , bool useStagingDatabase = false
          , SearchBasis searchBasis = SearchBasis.Simple)
        {
            // Takes a copy of the brand list; a null brands argument throws.
            Brands = brands.ToList();
            Unit = unit;
            LanguageId = languageId;
            UseStagingDatabase = useStagingDatabase;
            SearchBasis = searchBasis;
        }

        /// <summary>
        /// Key built from every field, so two contexts with equal fields give the same key.
        /// </summary>
        public string ToKeyString() { return QueryContext.ToKeyString(Brands, LanguageId, Unit, UseStagingDatabase, SearchBasis); }
    }
}
