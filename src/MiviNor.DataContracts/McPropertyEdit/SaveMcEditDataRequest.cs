/*
 * Request to save edited Mc property values, carrying a query context and the list of modified
 * property entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.McPropertyEdit;

namespace MiviNor.DataContracts.McPropertyEdit
{
    [DataContract(Namespace = "MiviNor.DataContracts.McPropertyEdit")]
    [KnownType(typeof(QueryContextFields))]
    [KnownType(typeof (McEditModifiedPropInfo))]
    public class SaveMcEditDataRequest
    {
        [DataMember]
        public IQueryContextFields QueryContext {  get; set; }

        /// <summary>
        /// The KnownType entries name the concrete types the serializer may meet behind the context
        /// interface and these list items.
        /// </summary>
        [DataMember]
        public List<ZalveRoEditModifiedPropInfo> ModifiedPropInfos { get; set; }

    }
}
