using System.Collections.Generic;
using System.Runtime.Serialization;

using MiviNor.Enumerations.Enum;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.ExportJob;

namespace MiviNor.DataContracts.ExportJob
{
  /// <summary>
  /// The contract namespace differs from the other export types and is part of the wire format.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts")]
  [KnownType(typeof(QueryContextFields))]
  [KnownType(typeof(FileType))]

  public class ExportJobRequest : IExportJobRequest
  {
    #region Public Properties

    /// <summary>
    /// Set only by the job-id constructor, and it stays 0 when the tool-assembly constructor is
    /// used.
    /// </summary>
    [DataMember]
    public long JobId { get; private set; }

    /// <summary>
    /// Set only by the tool-assembly constructor, and it stays null when the job-id constructor is
    /// used.
    /// </summary>
    [DataMember]
    public List<long> ToolAssemblyIds { get; private set; }

    [DataMember]
    public long ExportJobSettingsId { get; private set; }

    /// <summary>
    /// Null means this export is not requested. The bool members below switch outputs that have no
    /// file type.
    /// </summary>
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
    public FileType? AntiCollisionModelIndividual3D { get; private set; }

    [DataMember]
    public FileType? RenderedModelIndividual3D { get; private set; }

    [DataMember]
    public bool DrawingIndividual { get; private set; }

    [DataMember]
    public bool ProductImageIndividual { get; private set; }

    [DataMember]
    public bool DoSaveAs { get; private set; }

    [DataMember]
    public IQueryContextFields QueryContext { get; private set; }

    #endregion Public Properties

    #region Constructors

    /// <summary>
    /// Identifies the work by JobId and leaves ToolAssemblyIds null.
    /// </summary>
    public ExportJobRequest(
      long jobId,
      long exportJobSettingsId,
      FileType? antiCollisionModel3D,
      bool antiCollisionProfile2D,
      FileType? renderedModel3D,
      bool renderedModelImage3D,
      FileType? engineeringDrawing,
      FileType? antiCollisionModelIndividual3D,
      FileType? renderedModelIndividual3D,
      bool drawingIndividual,
      bool productImageIndividual,
      bool doSaveAs,
      IQueryContextFields queryContext)
    {
      JobId = jobId;
      ExportJobSettingsId = exportJobSettingsId;
      AntiCollisionModel3D = antiCollisionModel3D;
      AntiCollisionProfile2D = antiCollisionProfile2D;
      RenderedModel3D = renderedModel3D;
      RenderedModelImage3D = renderedModelImage3D;
      EngineeringDrawing = engineeringDrawing;
      AntiCollisionModelIndividual3D = antiCollisionModelIndividual3D;
      RenderedModelIndividual3D = renderedModelIndividual3D;
      DrawingIndividual = drawingIndividual;
      ProductImageIndividual = productImageIndividual;
      DoSaveAs = doSaveAs;
      QueryContext = queryContext;
    }

    /// <summary>
    /// Identifies the work by a list of tool assemblies and leaves JobId at 0. The list is stored
    /// as passed, not copied.
    /// </summary>
    public ExportJobRequest(
      List<long> toolAssemblyIds,
      long exportJobSettingsId,
      FileType? antiCollisionModel3D,
      bool antiCollisionProfile2D,
      FileType? renderedModel3D,
      bool renderedModelImage3D,
      FileType? engineeringDrawing,
      FileType? antiCollisionModelIndividual3D,
      FileType? renderedModelIndividual3D,
      bool drawingIndividual,
      bool productImageIndividual,
      bool doSaveAs,
      IQueryContextFields queryContext)
    {
      ToolAssemblyIds = toolAssemblyIds;
      ExportJobSettingsId = exportJobSettingsId;
      AntiCollisionModel3D = antiCollisionModel3D;
      AntiCollisionProfile2D = antiCollisionProfile2D;
      RenderedModel3D = renderedModel3D;
      RenderedModelImage3D = renderedModelImage3D;
      EngineeringDrawing = engineeringDrawing;
      AntiCollisionModelIndividual3D = antiCollisionModelIndividual3D;
      RenderedModelIndividual3D = renderedModelIndividual3D;
      DrawingIndividual = drawingIndividual;
      ProductImageIndividual = productImageIndividual;
      DoSaveAs = doSaveAs;
      QueryContext = queryContext;
    }

    #endregion Constructors
  }
}
