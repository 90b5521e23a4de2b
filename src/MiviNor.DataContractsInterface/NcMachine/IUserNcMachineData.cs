using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.NcMachine
{
    /// <summary>
    /// Machine data for a given user
    /// </summary>
    public interface IUserNcMachineData : IUserNcMachine, IDatabaseObject, ICollaborationStatus, IActivityInfo
    {
        /// <summary>
        /// All property groups and properties that apply to the machine under the DefaultMachineTransaction
        /// </summary>
        List<IUserNcMachPropGroupInstData> NcMachinePropertyGroupInstData { get; set; }
    }
}
