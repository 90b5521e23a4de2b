/*
 * Data contract returning object ids grouped by Brand, with a flag telling whether the data was
 * refreshed. Unlike ToolLibraryItemsRequest, which stores its brand keys as Int16, this dictionary
 * is serialized with Brand enum keys directly.
 */
namespace MiviNor.DataContracts.ToolLibrary
{
    using MiviNor.DataContractsInterface.ToolLibrary;
    using MiviNor.Enumerations.Enum;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts.ToolLibrary")]
    public class ToolLibraryItemsInfo : IToolLibraryItemsInfo
    {
        /// <summary>
        /// See description of <see cref="MiviNor.DataContractsInterface.ToolLibrary.IToolLibraryItemsInfo.BrandToObjectIds"/>.
        /// </summary>
        [DataMember]
        public Dictionary<Brand, List<long>> BrandToObjectIds { get; set; }

        /// <summary>
        /// See description of <see cref="MiviNor.DataContractsInterface.ToolLibrary.IToolLibraryItemsInfo.IsRefreshed"/>.
        /// </summary>
        [DataMember]
        public bool IsRefreshed { get; set; }
    }
}
