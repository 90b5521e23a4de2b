namespace MiviNor.Data
{
    using System.Collections.Generic;

    using MiviNor.DataContractsInterface;
    using MiviNor.Enumerations.Pub;

    /// <summary>
    /// The object files info.
    /// </summary>
    public class ObjectFilesInfo : IObjectFilesInfo
    {
        /// <summary>
        /// Gets or sets the object id.
        /// </summary>
        public long ObjectId { get; set; }

        /// <summary>
        /// Gets or sets the product group.
        /// </summary>
        public ProductGroup ProductGroup { get; set; }

        /// <summary>
        /// Gets or sets the AssemblyItemGroup to differentiate Rest Machining.
        /// </summary>
        public AssemblyItemGroup AssemblyItemGroup { get; set; }

        /// <summary>
        /// Gets or sets the list of object file information.
        /// </summary>
        public List<IObjectFileInformation> FilesInformation { get; set; }
    }
}
