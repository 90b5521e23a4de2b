/*
 * Describes one export job: the job, tool assemblies and library type it covers, the export
 * settings and package format, and which drawings, profiles, models and images to include. The 3D
 * model and drawing entries are optional file types, and the rest are on/off flags. Values are
 * fixed at construction through private setters, which the data contract serializer still fills on
 * deserialization, and only TaskIdOpt stays publicly settable. The options-based constructor
 * forwards to the full one, and both end by storing the query context as a concrete
 * QueryContextFields.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.User;
using MiviNor.Interface.Export;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.ExportJob
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(FileType))]
    public partial class ExportJobRequest
    {
        [DataMember]
        public long JobId { get; private set; }
        [DataMember]
        public List<long> ToolAssemblyIds { get; private set; }
        /// <summary>
        /// Neither constructor assigns this, so it is null on instances built in code and is filled
        /// only by deserialization.
        /// </summary>
        [DataMember]
        public List<long> MachineIds { get; private set; }
        [DataMember]
        public long ToolAssemblyId { get; private set; }
        [DataMember]
        public ToolLibraryType ToolLibraryType { get; private set; }
        [DataMember]
        public long ExportJobSettingsId { get; private set; }
        [DataMember]
        public ExportJobOptionEnumValueDefinition ExportPackageFormat { get; private set; }
        [DataMember]
        public FileType? AntiCollisionModel3D { get; private set; }
        [DataMember]
        public bool AntiCollisionProfile2D { get; private set; }
        [DataMember]
        public FileType? RenderedModel3D { get; private set; }
        [DataMember]
        public bool RenderedModelImage3D { get; private set; }
        [DataMember]
        public FileType? EngineeringDrawing { get; private set; }
        [DataMember]
        public bool EngineeringDrawingBmg { get; private set; }
        [DataMember]
        public FileType? AntiCollisionModelIndividual3D { get; private set; }
        [DataMember]
        public FileType? RenderedModelIndividual3D { get; private set; }
        [DataMember]
        public bool DrawingIndividual { get; private set; }
        [DataMember]
        public bool ProfileIndividual { get; private set; }
        [DataMember]
        public bool ProductImageIndividual { get; private set; }
        [DataMember]
        public bool MachineDocuments { get; private set; }
        [DataMember]
        public bool DoSaveAs { get; private set; }
        [DataMember]
        public QueryContextFields QueryContext { get; private set; }
        [DataMember]
        public int TaskIdOpt { get; set; }

        /// <summary>
        /// Each parameter is assigned to the property of the same name. jobId, toolAssemblyIds,
        /// toolAssemblyId and toolLibraryType are optional and default to 0, null, 0 and
        /// ToolLibraryType.All.
        /// </summary>
        public ExportJobRequest(
            long exportJobSettingsId,
            ExportJobOptionEnumValueDefinition exportPackageFormat,
            FileType? antiCollisionModel3D,
            bool antiCollisionProfile2D,
            FileType? renderedModel3D,
            bool renderedModelImage3D,
            FileType? engineeringDrawing,
            bool engineeringDrawingBmg,
            FileType? antiCollisionModelIndividual3D,
            FileType? renderedModelIndividual3D,
            bool drawingIndividual,
            bool profileIndividual,
            bool productImageIndividual,
            bool machineDocuments,
            bool doSaveAs,
            IQueryContextFields queryContext,
            long jobId = 0,
            List<long> toolAssemblyIds = null,
            long toolAssemblyId = 0,
            ToolLibraryType toolLibraryType = ToolLibraryType.All
            )
        {
            this.JobId = jobId;
            this.ToolAssemblyIds = toolAssemblyIds;
            this.ToolAssemblyId = toolAssemblyId;
            this.ToolLibraryType = toolLibraryType;
            this.ExportJobSettingsId = exportJobSettingsId;
            this.ExportPackageFormat = exportPackageFormat;
            this.AntiCollisionModel3D = antiCollisionModel3D;
            this.AntiCollisionProfile2D = antiCollisionProfile2D;
            this.RenderedModel3D = renderedModel3D;
            this.RenderedModelImage3D = renderedModelImage3D;
            this.EngineeringDrawing = engineeringDrawing;
            this.EngineeringDrawingBmg = engineeringDrawingBmg;
            this.AntiCollisionModelIndividual3D = antiCollisionModelIndividual3D;
            this.RenderedModelIndividual3D = renderedModelIndividual3D;
            this.DrawingIndividual = drawingIndividual;
            this.ProfileIndividual = profileIndividual;
            this.ProductImageIndividual = productImageIndividual;
            this.MachineDocuments = machineDocuments;
            this.DoSaveAs = doSaveAs;
            // A QueryContextFields instance is kept as the same reference. Any other
            // IQueryContextFields implementation is copied into a new QueryContextFields, so the
            // member, declared with the concrete type, can hold it. A deserialized request never
            // runs this constructor and keeps whatever was sent.
            this.QueryContext = queryContext as QueryContextFields ?? new QueryContextFields(queryContext);
        }

        /// <summary>
        /// Reads every option from options, so options must not be null or evaluating the forwarded
        /// arguments throws. BmgDrawingType feeds EngineeringDrawingBmg, and machineDocuments is
        /// passed as the literal false, so requests built this way never ask for machine documents.
        /// </summary>
        public ExportJobRequest(
            IExportOptions options,
            bool doSaveAs,
            IQueryContextFields queryContext,
            long jobId = 0,
            List<long> toolAssemblyIds = null,
            long toolAssemblyId = 0,
            ToolLibraryType toolLibraryType = ToolLibraryType.All
            ) : this(
                options.ExportSettingsId,
                options.ExportPackageFormat,
                options.AntiCollisionModel3D,
                options.AntiCollisionProfile2D,
                options.RenderedModel3D,
                options.RenderedModelImage3D,
                options.EngineeringDrawing,
                options.BmgDrawingType,
                options.AntiCollisionModelIndividual3D,
                options.RenderedModelIndividual3D,
                options.DrawingIndividual,
                options.ProfileIndividual,
                options.ProductImageIndividual,
                false,
                doSaveAs,
                queryContext,
                jobId,
                toolAssemblyIds,
                toolAssemblyId,
                toolLibraryType
            )
        { }
    }
}
