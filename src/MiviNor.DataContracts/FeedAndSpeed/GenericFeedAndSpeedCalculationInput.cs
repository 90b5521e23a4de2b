/*
 * Generic calculation input that carries the selections and dimensions a generic feed-speed lookup
 * uses. These are the material subgroup, cut type, hardness, application and thread settings, plus
 * cutter, insert and tool item ids.
 */
using System;
using System.Runtime.Serialization;
using MiviNor.Enumerations.Constants;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
    public class GenericFeedAndSpeedCalculationInput : FeedAndSpeedCalculationInput, IGenericFeedAndSpeedCalculationInput
    {
        [DataMember]
        public FeedSpeedClass FeedSpeedClass { get; set; }

        /// <summary>
        /// Non-nullable, unlike InsertObjectId, so a missing cutter id arrives as 0.
        /// </summary>
        [DataMember]
        public long CutterObjectId { get; set; }

        [DataMember]
        public long? InsertObjectId { get; set; }

        /// <summary>
        /// The short ids below are nullable so an unselected option travels as null. They select
        /// entries from the matching dictionaries in GenericFeedAndSpeedDefaults.
        /// </summary>
        [DataMember]
        public short? MaterialSubGroupId { get; set; }

        [DataMember]
        public short? CutTypeId { get; set; }

        [DataMember]
        public short? HardnessId { get; set; }

        [DataMember]
        public short? NumberOfFlutes { get; set; }

        /// <summary>
        /// These three dimensions are non-nullable, so an omitted value is 0.
        /// </summary>
        [DataMember]
        public decimal CuttingDiameter { get; set; }

        [DataMember]
        public decimal AxialDepthOfCut { get; set; }

        [DataMember]
        public decimal RadialDepthOfCut { get; set; }

        [DataMember]
        public short? ApplicationId { get; set; }

        /// <summary>
        /// The workpiece and thread values stay nullable because they apply only to some generic
        /// applications.
        /// </summary>
        [DataMember]
        public decimal? WorkpieceDiameter { get; set; }

        [DataMember]
        public short? ThreadTypeId { get; set; }

        [DataMember]
        public decimal? ThreadPitch { get; set; }

        [DataMember]
        public decimal? ThreadDiameter { get; set; }

        /// <summary>
        /// Non-nullable here, while the combined info exposes the same id through a nullable
        /// backing value.
        /// </summary>
        [DataMember]
        public long FeedSpeedToolItemId { get; set; }
    }
}
