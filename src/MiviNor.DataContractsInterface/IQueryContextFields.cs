/*
 * Holds query context settings (language, unit system, brands, staging-database choice and search
 * basis), which ToQueryString renders as a query string.
 */
using System.Collections.Generic;

using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContractsInterface
{
    public interface IQueryContextFields
    {
        LanguageId LanguageId { get; }
        Units Unit { get; }
        List<Brand> Brands { get; }
        bool UseStagingDatabase { get; }
        SearchBasis SearchBasis { get; }
        string ToQueryString();
    }

}
