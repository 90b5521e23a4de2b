/*
 * A numeric machining feature property with an optional tolerance, valid range and default value,
 * a flag limiting it to integers, and unit labels. The KnownType entries name the concrete classes
 * behind the three interface-typed members.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;
using System.Collections.Generic;

namespace MiviNor.DataContracts.MachiningFeature
{
    [DataContract(Namespace="MiviNor.DataContracts.MachiningFeature")]
    [KnownType(typeof(MachiningNumericTolerance))]
    [KnownType(typeof(MachiningNumericRange))]
    [KnownType(typeof(MachiningNumericDefaultValue))]
    public class MachiningFeatureNumericProperty : MachiningFeatureProperty, IMachiningFeatureNumericProperty
    {
        [DataMember]
        public IMachiningNumericTolerance Tolerance { get; set; }

        [DataMember]
        public IMachiningNumericRange ValidRange { get; set; }

        [DataMember]
        public IMachiningNumericDefaultValue DefaultValue { get; set; }

        [DataMember]
        public bool IsIntegerOnly { get; set; }

        /// <summary>
        /// Labels are looked up per unit; a unit with no entry has no label here.
        /// </summary>
        [DataMember]
        public IDictionary<Units, string> UnitLabels { get; set; }
    }
}
