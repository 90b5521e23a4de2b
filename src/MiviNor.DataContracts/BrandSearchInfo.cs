/*
 * Links each brand to the ids of the countries, geographic areas and tool-type maps it uses. Other
 * maps turn those ids into search text, so search strings for a brand are found by going from
 * brand to ids to strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class BrandSearchInfo
    {
        [DataMember]
        public Dictionary<short, string> CountryIdToSearchString { get; set; }

        [DataMember]
        public Dictionary<short, string> GeoAreaIdToSearchString { get; set; }

        /// <summary>
        /// Each tool-type map id holds a list of strings, while each country or area id holds a
        /// single string.
        /// </summary>
        [DataMember]
        public Dictionary<int, List<string>> ToolTypeMapIdToSearchStrings { get; set; }

        [DataMember]
        public Dictionary<Brand, List<short>> BrandCountryIds { get; set; }

        [DataMember]
        public Dictionary<Brand, List<short>> BrandGeoAreaIds { get; set; }

        [DataMember]
        public Dictionary<Brand, List<int>> BrandToolTypeMapIds { get; set; }
    }
}
