namespace MiviNor.DataContractsInterface.CustomSolution
{
    /// <summary>
    /// Where the data and model files of a custom tool are published and whether they are ready.
    /// </summary>
    public interface ICustomToolDataFileAvailabiltyInfo
    {
        /// <summary>
        /// Read together with the publisher fields; Undefined applies to brands whose data is not
        /// public.
        /// </summary>
        ProductDataAvailabilityStatus ProductDataStatus { get; set; }

        /// <summary>
        /// Specifically excludes the protocol (http). This is because when we do requests,the
        /// requesting code doesn't necessarily expect a specific scheme and uses whatever the
        /// user has configured in MC.
        /// </summary>
        string PublisherServerName { get; set; }

        /// <summary>
        /// The server name, root folder, folder and file name together give the path of each file
        /// on the publisher.
        /// </summary>
        string PublisherFolderRootName { get; set; }
        string PublisherFolderName { get; set; }
        string ToolDataFileName { get; set; }
        string ToolGeometryDetailedModelFileName { get; set; }
        string ToolGeometrySimplifiedModelFileName { get; set; }
    }
}
