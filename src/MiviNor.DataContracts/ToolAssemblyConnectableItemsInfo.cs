/*
 * For one tool assembly id, lists the connectable item groups on its machine side and on its
 * workpiece side, each dictionary keyed by a long.
 */
#region

using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

#endregion

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Lets the interface-typed dictionary values be serialized as
    /// ConnectableItemsGroupInformation.
    /// </summary>
    [DataContract(Namespace = Ns.MiviNorDataContracts)]
    [KnownType(typeof(ConnectableItemsGroupInformation))]
    public class ToolAssemblyConnectableItemsInfo : IToolAssemblyConnectableItemsInfo
    {
        #region Properties

        [DataMember]
        public long ToolAssemblyId { get; set; }
        [DataMember]
        public Dictionary<long, IConnectableItemsGroupInformation> MachineConnectableItemsInfo { get; set; }
        [DataMember]
        public Dictionary<long, IConnectableItemsGroupInformation> WorkpieceConnectableItemsInfo { get; set; }

        #endregion
    }
}
