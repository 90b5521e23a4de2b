/*
 * Serializable user settings: base and filter units, a brand set, two ranking weights, an export
 * settings id and a token string.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.User;

using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts.User
{
    [DataContract(Namespace = "MiviNor.DataContracts.User")]
    public class UserPreferences : IUserPreferences
    {
        /// <summary>
        /// Enum-typed members are serialized directly here, unlike the short- and int-backed enums
        /// in other contracts, so the wire carries enum member names.
        /// </summary>
        [DataMember] public Units BaseUnit { get; set; }
        [DataMember] public Units FilterUnit { get; set; }
        [DataMember] public IEnumerable<Brand> Brands { get; set; }
        [DataMember] public double RankingWeightOfMaterialRemovalRate { get; set; }
        [DataMember] public double RankingWeightOfListPrice { get; set; }
        [DataMember] public long PreferredExportJobSettingsId { get; set; }
        [DataMember] public string ToolBossToken { get; set; }
    }
}
