namespace MiviNor.DataContracts.ToolLibrary
{
    using MiviNor.DataContractsInterface;
    using MiviNor.DataContractsInterface.ToolLibrary;
    using MiviNor.Enumerations.Constants;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// ProductInfo is interface-typed, so ToolProductInfo must be declared for the serializer. Any
    /// other implementation fails to serialize unless it is added as a KnownType. Sources is
    /// concrete and needs no entry.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.ToolLibrary")]
    [KnownType(typeof(ToolProductInfo))]
    public class ToolLibraryItemInfo : IToolLibraryItemInfo
    {
        /// <summary>
        /// See description of <see cref="IToolLibraryItemInfo.ProductInfo"/>.
        /// </summary>
        [DataMember]
        public IToolProductInfo ProductInfo { get; set; }

        /// <summary>
        /// See description of <see cref="IToolLibraryItemInfo.ImageName"/>.
        /// </summary>
        [DataMember]
        public string ImageName { get; set; }

        /// <summary>
        /// See description of <see cref="IToolLibraryItemInfo.Sources"/>.
        /// </summary>
        [DataMember]
        public List<ToolLibraryItemSource> Sources { get; set; }
    }
}
