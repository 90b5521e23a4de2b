/*
 * Descriptive and cost data for an NC machine, in which only Id is read-only.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using System.Collections.Generic;

namespace MiviNor.Interface.NcMachine
{
    public interface INcMachineInfo
    {
        long Id { get; }
        string Name { get; set; }
        string Description { get; set; }
        int CostPerHour { get; set; }
        string MtConnectAddress { get; set; }
        decimal Efficiency { get; set; }
        /// <summary>
        /// Extra properties keyed by PropId, each holding an IObjectPropertyValue.
        /// </summary>
        Dictionary<PropId, IObjectPropertyValue> Properties { get; set; }
        string CreatedBy { get; set; }
        string LastModifiedBy { get; set; }
    }
}
