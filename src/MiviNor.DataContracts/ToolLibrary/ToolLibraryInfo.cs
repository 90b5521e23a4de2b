namespace MiviNor.DataContracts.ToolLibrary
{
    using MiviNor.DataContracts.FolderOrganization;
    using MiviNor.DataContracts.InventoryServices;
    using MiviNor.DataContractsInterface;
    using MiviNor.DataContractsInterface.FolderOrganization;
    using MiviNor.DataContractsInterface.InventoryServices;
    using MiviNor.DataContractsInterface.ToolLibrary;
    using MiviNor.Enumerations.Constants;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// All four lists are interface-typed, and each KnownType names the one concrete class the
    /// serializer accepts for them. Another implementation of any of these interfaces needs its own
    /// entry here, or serialization fails. ToolProductInfo is declared on ToolLibraryItemInfo
    /// itself.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.ToolLibrary")]
    [KnownType(typeof(ToolAssemblyInfo))]
    [KnownType(typeof(ToolLibraryItemInfo))]
    [KnownType(typeof(InventoryInfo))]
    [KnownType(typeof(FolderInfo))]
    public partial class ToolLibraryInfo : IToolLibraryInfo
    {
        /// <summary>
        /// See description of <see cref="IToolLibraryInfo.Tools"/>.
        /// </summary>
        [DataMember]
        public List<IToolAssemblyInfo> Tools { get; set; }

        /// <summary>
        /// See description of <see cref="IToolLibraryInfo.Items"/>.
        /// </summary>
        [DataMember]
        public List<IToolLibraryItemInfo> Items { get; set; }

        /// <summary>
        /// See description of <see cref="IToolLibraryInfo.Inventories"/>.
        /// </summary>
        [DataMember]
        public List<IInventoryInfo> Inventories { get; set; }

        /// <summary>
        /// See description of <see cref="IToolLibraryInfo.ToolsFolderInfos"/>.
        /// </summary>
        [DataMember]
        public List<IFolderInfo> ToolsFolderInfos { get; set; }
    }
}
