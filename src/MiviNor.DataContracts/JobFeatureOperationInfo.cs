/*
 * One operation of a job feature: id, name, sequence, a collapsed flag and creation and
 * modification audit fields. Its tool assemblies are stored as IToolAssemblyInfo, and the
 * KnownType for ToolAssemblyInfo lets the serializer handle that interface-typed list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    
    [KnownType(typeof(ToolAssemblyInfo))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class JobFeatureOperationInfo
    {
        [DataMember]
        public Int64 OperationId { get; set; }

        [DataMember]
        public string OperationName { get; set; }

        [DataMember]
        public int Sequence { get; set; }

        [DataMember]
        public bool IsCollapsed { get; set; }

        [DataMember]
        public DateTime DateCreated { get; set; }

        [DataMember]
        public DateTime DateModified { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public string ModifiedBy { get; set; }

        [DataMember]
        public List<IToolAssemblyInfo> ToolAssemblyInfos { get; set; }
    }
}
