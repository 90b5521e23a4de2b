/*
 * Groups tool extension info under long ids, with a decimal per tool item and a unit, so they
 * serialize as one data contract.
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
    /// Tool extension info keyed by a long id.
    /// </summary>
    [DataContract(Namespace = Ns.MiviNorDataContracts)]
    [KnownType(typeof(ToolExtensionInfo))]
    public class ToolExtensionInfoDictionary : IToolExtensionInfoDictionary
    {
        #region Properties

        /// <summary>
        /// Values are typed as the interface, so the KnownType attribute on the class lets the
        /// serializer handle ToolExtensionInfo instances here.
        /// </summary>
        [DataMember]
        public Dictionary<long, IToolExtensionInfo> ToolExtensionInfos { get; set; }

        [DataMember]
        public Dictionary<long, decimal> ToolItemToExtensionValue { get; set; }

        [DataMember]
        public Units Unit { get; set; }

        #endregion
    }
}
