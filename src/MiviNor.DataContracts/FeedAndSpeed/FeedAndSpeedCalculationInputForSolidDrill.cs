/*
 * Solid drill input that adds a Coolant member to the drilling input. It has no UpdateToInputUnits
 * override, so units convert exactly as in the drilling input.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Pub;
using Constants = MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    [DataContract(Namespace = Namespaces.FeedAndSpeedDataContractsNamespace)]
    public class FeedAndSpeedCalculationInputForSolidDrill : FeedAndSpeedCalculationInputForDrilling, IFeedAndSpeedCalculationInputForSolidDrill
    {
        #region Data members
        [DataMember]
        public Coolant Coolant { get; set; }
        #endregion
    }
}
