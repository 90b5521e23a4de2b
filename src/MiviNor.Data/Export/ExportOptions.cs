/*
 * Stores an export's option choices as an immutable record: package format, per-artefact file
 * types or flags, and the settings id. The constructor takes every value by position and assigns
 * each one once. Only ExportJobSettings may be left out, and it defaults to null.
 */
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface.Export;

namespace MiviNor.Data.Export
{
    public class ExportOptions : IExportOptions
    {
        #region Properties

        #region IExportOptions

        public long ExportSettingsId { get; private set; }

        public IExportJobSettings ExportJobSettings { get; }

        /// <summary>
        /// Because the setter is private, this and the other option values can only be set through
        /// the constructor, so an instance never changes after it is built.
        /// </summary>
        public ExportJobOptionEnumValueDefinition ExportPackageFormat { get; private set; }

        public FileType? AntiCollisionModel3D { get; private set; }

        public bool AntiCollisionProfile2D { get; private set; }

        public FileType? RenderedModel3D { get; private set; }

        public bool RenderedModelImage3D { get; private set; }

        public FileType? EngineeringDrawing { get; private set; }

        /// <summary>
        /// This is get-only rather than private-set, so it can be assigned only inside the
        /// constructor.
        /// </summary>
        public bool BmgDrawingType { get; }

        public FileType? AntiCollisionModelIndividual3D { get; private set; }

        public FileType? RenderedModelIndividual3D { get; private set; }

        public bool DrawingIndividual { get; private set; }

        public bool ProfileIndividual { get; private set; }

        public bool ProductImageIndividual { get; private set; }
        #endregion
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Several adjacent parameters share a type (four bool/FileType? runs), so swapping two
        /// positional arguments at a call site still compiles and quietly moves a choice into the
        /// wrong property. Note too that exportSettingsId comes after the flags, although
        /// ExportSettingsId is listed first among the properties.
        /// </summary>
        public ExportOptions(
            ExportJobOptionEnumValueDefinition exportPackageFormat,
            FileType? antiCollisionModel3D,
            bool antiCollisionProfile2D,
            FileType? renderedModel3D,
            bool renderedModelImage3D,
            FileType? engineeringDrawing,
            bool bmgDrawingType,
            FileType? antiCollisionModelIndividual3D,
            FileType? renderedModelIndividual3D,
            bool drawingIndividual,
            bool profileIndividual,
            bool productImageIndividual,
            long exportSettingsId,
            IExportJobSettings exportJobSettings = null)
        {
            // Each assignment maps a parameter to the property of the same name, one to one. Keep
            // this list and the parameter list in step when adding an option.
            this.ExportPackageFormat = exportPackageFormat;
            this.AntiCollisionModel3D = antiCollisionModel3D;
            this.AntiCollisionProfile2D = antiCollisionProfile2D;
            this.RenderedModel3D = renderedModel3D;
            this.RenderedModelImage3D = renderedModelImage3D;
            this.EngineeringDrawing = engineeringDrawing;
            this.BmgDrawingType = bmgDrawingType;
            this.AntiCollisionModelIndividual3D = antiCollisionModelIndividual3D;
            this.RenderedModelIndividual3D = renderedModelIndividual3D;
            this.DrawingIndividual = drawingIndividual;
            this.ProfileIndividual = profileIndividual;
            this.ProductImageIndividual = productImageIndividual;
            this.ExportSettingsId = exportSettingsId;
            // This is null unless the caller passes settings, so readers of ExportJobSettings have
            // to allow for null.
            this.ExportJobSettings = exportJobSettings;
        }

        #endregion
    }
}
