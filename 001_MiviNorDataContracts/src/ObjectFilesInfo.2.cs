using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// All files for a single object. The entries resolve to ObjectFileInformation.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    [KnownType(typeof(ObjectFileInformation))]
    public class ObjectFilesInfo : IObjectFilesInfo
    {
        [DataMember]
        public long ObjectId { get; set; }
        [DataMember]
        public List<IObjectFileInformation> FilesInformation { get; set; }
    }
}
