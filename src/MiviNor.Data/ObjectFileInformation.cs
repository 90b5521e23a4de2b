namespace MiviNor.Data
{
    using MiviNor.DataContractsInterface;
    using MiviNor.Enumerations;
    using Enum = MiviNor.Enumerations.Enum;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Interface;

    /// <summary>
    /// The file name and id.
    /// </summary>
    public class ObjectFileInformation : IObjectFileInformationExt
    {
        /// <summary>
        /// Gets or sets the file id.
        /// </summary>
        public int FileId { get; set; }

        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the file type.
        /// </summary>
        public Enum.FileType FileType { get; set; }

        /// <summary>
        /// Gets or sets the model complexity.
        /// </summary>
        public Enum.ModelComplexity ModelComplexity { get; set; }

        /// <summary>
        /// Gets or sets the model dimension.
        /// </summary>
        public Enum.ModelDimension ModelDimension { get; set; }

        /// <summary>
        /// Gets or sets the drawing type.
        /// </summary>
        public TwoDDrawingType DrawingType { get; set; }
    }
}
