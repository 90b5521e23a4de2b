/*
 * Result of sending a user NC machine: a result code, the target email address and the machine id.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface.NcMachine
{
    public interface ISendUserNcMachineResult
    {
        UserNcMachineSendResult NcMachineSendResult { get; }
        string SendNcMachineToEmailAddress { get; }
        long NcMachineId { get; }
    }
}
