using MiviNor.DataContractsInterface.FeedAndSpeed;
using System.Runtime.Serialization;
using Constants = MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    /// <summary>
    /// Adds no members, so it is serialized and converted exactly like its milling base.
    /// </summary>
    [DataContract(Namespace = Namespaces.FeedAndSpeedDataContractsNamespace)]
    public partial class FeedAndSpeedCalculationInputForSolidEndMilling : FeedAndSpeedCalculationInputForMilling,
            IFeedAndSpeedCalculationInputForSolidEndMilling
    {
    }
}
