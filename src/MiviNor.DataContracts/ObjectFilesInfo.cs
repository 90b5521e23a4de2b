/*
 * Groups the file entries for one object id with its product group and assembly item group for
 * serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// FilesInformation is interface-typed, so KnownType lets the serializer map its elements to
    /// ObjectFileInformation.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(ObjectFileInformation))]
    public class ObjectFilesInfo : IObjectFilesInfo
    {
        [DataMember]
        public long ObjectId { get; set; }

        [DataMember]
        public ProductGroup ProductGroup { get; set; }

        [DataMember]
        public AssemblyItemGroup AssemblyItemGroup { get; set; }

        [DataMember]
        public List<IObjectFileInformation> FilesInformation { get; set; }
    }
}
