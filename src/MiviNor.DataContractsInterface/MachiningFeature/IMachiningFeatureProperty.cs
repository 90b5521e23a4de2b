using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface.MachiningFeature
{
    /// <summary>
    /// Base for all machining feature properties.
    /// </summary>
    public interface IMachiningFeatureProperty
    {
        int PropertyId { get; set; }

        /// <summary>
        /// This is the name which was specified when the property was created
        /// </summary>
        string ShortDescription { get; set; }

        /// <summary>
        /// This may be an extended version of the short description but may not be unique
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        /// Information on the property that is displayed in tooltips
        /// </summary>
        string ToolTips { get; set; }

        /// <summary>
        /// Image Id of the property
        /// </summary>
        int PropertyImageId { get; set; }
        /// <summary>
        /// Symbol shown beside the property value.
        /// </summary>
        string DisplaySymbol { get; set; }
        /// <summary>
        /// Null when no display image applies.
        /// </summary>
        int? DisplayImageId { get; set; }
        /// <summary>
        /// When true, a value must be given before the feature is used.
        /// </summary>
        bool IsMandatory { get; set; }
    }
}
