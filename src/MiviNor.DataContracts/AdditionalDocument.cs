/*
 * Holds the object id, brand id, document and icon paths, description and a default-icon flag
 * behind IAdditionalDocument. It has no DataContract attribute, so serialization uses every public
 * property.
 */
namespace MiviNor.DataContracts
{
    using McEnum = MiviNor.Enumerations.Enum;
    using Pub = MiviNor.Enumerations.Pub;
    using System;
    using MiviNor.DataContractsInterface;

    public class AdditionalDocument : IAdditionalDocument
    {
        public long ObjectId { get; set; }

        public short BrandId { get; set; }
        
        public string DocVirtualPathName { get; set; }

        public string Description { get; set; }

        public string IconVirtualPathName { get; set; }

        public bool IsDefaultIcon { get; set; }
    }
}
