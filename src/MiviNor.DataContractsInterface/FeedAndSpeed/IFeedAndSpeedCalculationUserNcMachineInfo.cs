/*
 * Links a calculation to a user NC machine and a property group instance, with an optional
 * efficiency.
 */
using System;

namespace MiviNor.DataContractsInterface.FeedAndSpeed
{
    public interface IFeedAndSpeedCalculationUserNcMachineInfo
    {
        long UserNcMachineId { get; set;  }
        long NcMachPropertyGroupInstanceId { get; set; }
        Decimal? MachineEfficiency { get; set; }
    }
}
