/*
 * A user-defined material: id, name, base material, description and physical properties, each
 * paired with a unit string. It also holds its mappings to other materials, unit information,
 * sharing and lock state, ownership, a compatibility version and audit fields.
 */
namespace MiviNor.DataContracts
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class MyMaterialInfo
    {
        /// <summary>
        /// Seed is a public field rather than a property; DataMember serializes fields and
        /// properties alike.
        /// </summary>
        [DataMember]
        public MaterialDescription Seed;

        [DataMember]
        public int MyMaterialId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Material { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Hardness, cutting stiffness and damping wavelength are strings, each followed by a
        /// separate unit string. A value and its unit must be read and changed together.
        /// </summary>
        [DataMember]
        public string Hardness { get; set; }

        [DataMember]
        public string HardnessUnit { get; set; }

        [DataMember]
        public string CuttingStiffness { get; set; }

        [DataMember]
        public string CuttingStiffnessUnit { get; set; }

        [DataMember]
        public string DampingWavelength { get; set; }

        [DataMember]
        public string DampingWavelengthUnit { get; set; }

        [DataMember]
        public List<MyMaterialMapping> ToMaterials { get; set; }

        [DataMember]
        public List<MaterialUnitsInfo> UnitsInfo { get; set; }

        /// <summary>
        /// IsShared and IsOwnedByCurrentUser are nullable, so null is a distinct state from false
        /// and must be handled on its own.
        /// </summary>
        [DataMember]
        public bool? IsShared { get; set; }

        [DataMember]
        public LockInfo LockInfo { get; set; }

        [DataMember]
        public bool? IsOwnedByCurrentUser { get; set; }

        [DataMember]
        public string CompatibilityVersion { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public DateTime DateCreated { get; set; }

        [DataMember]
        public string ModifiedBy { get; set; }

        [DataMember]
        public DateTime DateModified { get; set; }
    }
}
