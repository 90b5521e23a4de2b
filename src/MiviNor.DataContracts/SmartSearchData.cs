/*
 * Carries smart search input: a list of ranking property groups and a list of integer mandatory
 * filters. The KnownType entry lets the interface-typed list elements be serialized as
 * MachiningFeaturePropertyGroup.
 */
#region

using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContracts.MachiningFeature;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;

#endregion

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = Ns.MiviNorDataContracts)]
    [KnownType( typeof( MachiningFeaturePropertyGroup ) )]
    public class SmartSearchData : ISmartSearchData
    {
        #region Properties

        [DataMember]
        public IList<IMachiningFeaturePropertyGroup> RankingPropertyGroups { get; set; }
        [DataMember]
        public IList<int> MandatoryFilters { get; set; }

        #endregion
    }
}
