/*
 * Pairs a unit group and a unit, both enum values, with their display names and a unit
 * description. MyMaterialInfo keeps a list of these in UnitsInfo.
 */
using System.Runtime.Serialization;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Oav;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class MaterialUnitsInfo
    {
        [DataMember]
        public UnitGroup UnitGroup { get; set; }

        [DataMember]
        public string UnitGroupName { get; set; }

        [DataMember]
        public Unit Unit { get; set; }

        [DataMember]
        public string UnitName { get; set; }

        [DataMember]
        public string UnitDescription { get; set; }
    }
}
