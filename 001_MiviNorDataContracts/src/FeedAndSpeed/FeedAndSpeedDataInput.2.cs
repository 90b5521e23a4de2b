using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FeedAndSpeed;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    /// <summary>
    /// Every concrete calculation input is listed here because FeedAndSpeedCalculationInput is
    /// declared through an interface. A new input subclass must be added to this list, and to the
    /// list in FeedAndSpeedCalculationInfo, or it fails to deserialize.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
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
    public class FeedAndSpeedDataInput
    {
        [DataMember]
        public IFeedAndSpeedCalculationInput FeedAndSpeedCalculationInput { get; set; }
        
        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }
        
        /// <summary>
        /// The names and values travel as two separate CSV strings. They need to stay in the same
        /// order so that each name pairs with its value.
        /// </summary>
        [DataMember]
        public string NcMachParmNamesCsv { get; set; }

        [DataMember]
        public string NcMachParmValuesCsv { get; set; }
    }
}
