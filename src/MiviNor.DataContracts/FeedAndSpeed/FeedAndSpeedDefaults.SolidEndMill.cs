/*
 * Extends the FeedAndSpeedDefaults contract with a solid end mill operation type, serialized
 * alongside its other members.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.FeedAndSpeed
{
  public partial class FeedAndSpeedDefaults
  {
    [DataMember]
    public SolidEndMillOperationType SolidEndMillOperationType { get; set; }

  }
}
