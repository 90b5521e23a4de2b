using System.Collections.Generic;

using System.Runtime.Serialization;

namespace MiviNor.DataContracts.NcMachine
{
    public partial class UserNcMachineData : MiviNor.DataContractsInterface.NcMachine.IUserNcMachineData
    {
    }
}
