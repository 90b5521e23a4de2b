/*
 * For one tool assembly, maps long keys to connectable-item group information, kept separately for
 * the machine side and the workpiece side.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    public interface IToolAssemblyConnectableItemsInfo
    {
        long ToolAssemblyId { get; }
        Dictionary<long, IConnectableItemsGroupInformation> MachineConnectableItemsInfo { get; }
        Dictionary<long, IConnectableItemsGroupInformation> WorkpieceConnectableItemsInfo { get; }
    }
}
