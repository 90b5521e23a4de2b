/*
 * Describes a feature leaf that carries property groups, string parameters, and the machine and
 * spindle it targets. Only Description is read-only.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.Interface.ApplicationData
{
    public interface IFeatureItemsLeafSourceInfo : IFeatureSourceInfo
    {
        string Description { get; }
        IList<IMachiningFeaturePropertyGroupOfProperties> Groups { get; set; }
        Dictionary<string, string> Parameters { get; set; }
        long MachineId { get; set; }
        long SpindleId { get; set; }
    }
}
