using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;

namespace MiviNor.Interface.Export
{
    /// <summary>
    /// Export options to use a partner tool.
    /// Mainly from MTC.
    /// </summary>
    public interface IExportOptions
    {
        /// <summary>
        /// Export settings id.
        /// </summary>
        long ExportSettingsId { get; }

        /// <summary>
        /// Export job settings.
        /// </summary>
        IExportJobSettings ExportJobSettings { get; }

        /// <summary>
        /// Enum value that is sent to NHibernate, so we can use ExportPackageFormat.MiviNor.
        /// </summary>
        ExportJobOptionEnumValueDefinition ExportPackageFormat { get; }

        /// <summary>
        /// File type to export the 3D anti-collision model. 3D action model.
        /// </summary>
        FileType? AntiCollisionModel3D { get; }

        /// <summary>
        /// Export the 2D anti-collision profile.
        /// </summary>
        bool AntiCollisionProfile2D { get; }

        /// <summary>
        /// File type to export the rendered 3D model file. 3D product model.
        /// </summary>
        FileType? RenderedModel3D { get; }

        /// <summary>
        /// 3D product image.
        /// </summary>
        bool RenderedModelImage3D { get; }

        /// <summary>
        /// File type to export Engineering drawings.
        /// </summary>
        FileType? EngineeringDrawing { get; }
        /// <summary>
        /// Selects the drawing type for the engineering drawing export.
        /// </summary>
        bool BmgDrawingType { get; }

        /// <summary>
        /// File type to export individual tool 3D anti-collision models.
        /// </summary>
        FileType? AntiCollisionModelIndividual3D { get; }

        /// <summary>
        /// File type to export the individual tool 3D product models.
        /// </summary>
        FileType? RenderedModelIndividual3D { get; }

        /// <summary>
        /// Export drawings of individual tools.
        /// </summary>
        bool DrawingIndividual { get; }

        /// <summary>
        /// Export images of individual tools.
        /// </summary>
        bool ProductImageIndividual { get; }

        /// <summary>
        /// Export profiles of individual tools.
        /// </summary>
        bool ProfileIndividual { get; }
    }
}
