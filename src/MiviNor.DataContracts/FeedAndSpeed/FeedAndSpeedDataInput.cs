/*
 * Request envelope whose calculation input is typed as an interface, so the concrete input class
 * is only known at run time. It also carries the query context and the NC machine parameters.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    /// <summary>
    /// Because FeedAndSpeedCalculationInput is declared as an interface, the data contract
    /// serializer accepts only the concrete types listed here. A new input class must be added to
    /// this list before it can be sent in this envelope.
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
    [KnownType(typeof(GenericFeedAndSpeedCalculationInput))]
    public class FeedAndSpeedDataInput
    {
        /// <summary>
        /// Holds any of the known-type inputs above; the receiver checks the runtime type to pick
        /// the calculation.
        /// </summary>
        [DataMember]
        public IFeedAndSpeedCalculationInput FeedAndSpeedCalculationInput { get; set; }

        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        /// <summary>
        /// Names and values arrive as two comma-separated strings matched by position.
        /// </summary>
        [DataMember]
        public string NcMachParmNamesCsv { get; set; }

        [DataMember]
        public string NcMachParmValuesCsv { get; set; }
    }
}
