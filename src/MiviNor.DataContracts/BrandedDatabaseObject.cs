/*
 * Adds a brand to DatabaseObject. The constructor sets the inherited ObjectId and the Brand, and
 * KnownType registers the Brand enum with the serializer.
 */
using System.Runtime.Serialization;
using McEnum = MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts
{

    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof (McEnum.Brand))]
    public class BrandedDatabaseObject : DatabaseObject
    {
        public BrandedDatabaseObject(long objectId, McEnum.Brand brand)
        {
            this.ObjectId = objectId;
            this.Brand = brand;
        }

        [DataMember]
        public McEnum.Brand Brand { get; set; }
    }
}
