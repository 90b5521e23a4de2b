using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    /// <summary>
    /// Lists every input subclass plus the property value types. This is needed because the saved
    /// previous inputs are declared through interfaces. The list must stay in step with the one in
    /// FeedAndSpeedDataInput.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
    [KnownType(typeof(ObjectPropertyValue))]
    [KnownType(typeof(ObjectPropertyValueWithPropertyLangSpecInfo))]
    [KnownType(typeof(FeedAndSpeedCalculationInput))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForMilling))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForSolidEndMilling))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForDrilling))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForSolidDrill))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForIndexableDrill))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForTurning))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForTap))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForSolidThreadMill))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForThreading))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForGroovingCutoff))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForTurningBase))]
    [KnownType(typeof(FeedAndSpeedCalculationUserNcMachineInfo))]
    public class FeedAndSpeedCalculationInfo : IFeedAndSpeedCalculationInfo
    {
        [DataMember]
        public ProductGroup FeedAndSpeedType { get; set; }

        [DataMember]
        public ProductSubGroup FeedAndSpeedSubType { get; set; }

        [DataMember]
        public ToolAssemblyType ToolAssemblyType { get; set; }

        /// <summary>
        /// This property has no DataMember attribute, so it is never serialized. Receivers always
        /// see it as null.
        /// </summary>
        public List<IObjectPropertyValue> ObjectPropertyValues { get; set; }

        [DataMember]
        public List<string> SupportedWorkpieceMaterialGroups { get; set; }

        /// <summary>
        /// Interface-typed, so whatever concrete input was saved must be one of the known types
        /// listed above.
        /// </summary>
        [DataMember]
        public IFeedAndSpeedCalculationInput SavedInputFromPreviousCalculation { get; set; }

        [DataMember]
        public IFeedAndSpeedCalculationUserNcMachineInfo SavedUserNcMachInfoFromPreviousCalculation { get; set; }

        [DataMember]
        public List<string> WorkpieceMaterialFilterValues { get; set; }
    }
}
