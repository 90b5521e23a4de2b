namespace MiviNor.DataContracts
{
    using System.Runtime.Serialization;

    using McEnum = MiviNor.Enumerations.Enum;
    using Oav = MiviNor.Enumerations.Oav;

    /// <summary>
    /// This is a data contract used to pass information about the mapping from materials to workpieces.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class MyMaterialMapping : MaterialDescription
    {
        /* ******************************* Properties ****************************** */
        [DataMember]
        public bool IsChecked { get; set; }

        [DataMember]
        public bool IsDefault { get; set; }

        /// <summary>
        /// All four flags default to false when a message omits them.
        /// </summary>
        [DataMember]
        public bool IsFeedSpeed { get; set; }

        [DataMember]
        public bool IsFilter { get; set; }

        [DataMember]
        public decimal AdvMatHardnessOverlapPercDebug { get; set; }
    }
}
