/*
 * Lets query context fields produce a key string by passing their values to
 * QueryContext.ToKeyString.
 */
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;
using MiviNor.Common;
using MiviNor.Common.DrateDex;

namespace MiviNor.DataContracts
{
    public partial class QueryContextFields
    {

        /// <summary>
        /// Only brands, language, unit, the staging flag and search basis feed the key, so fields
        /// not passed here never change it.
        /// </summary>
        public string ToKeyString() { return QueryContext.ToKeyString(Brands, LanguageId, Unit, UseStagingDatabase, SearchBasis); }
    }
}
