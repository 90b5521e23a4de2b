/*
 * Adds two shorter constructors for export requests, one that targets a single job id and one that
 * targets a list of tool assembly ids, and declares QueryContextFields as a known type. Neither
 * chains to the full constructor; each assigns properties directly, so a later change to the full
 * constructor's logic does not reach them, and any member they do not take keeps its type default.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using MiviNor.Enumerations.Enum;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.ExportJob;

namespace MiviNor.DataContracts.ExportJob
{
  [KnownType(typeof(QueryContextFields))]

  public partial class ExportJobRequest : IExportJobRequest
  {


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
      // ExportPackageFormat, ToolAssemblyId and ToolLibraryType are not parameters here, so they
      // stay at their defaults; ToolLibraryType is the enum's zero value, which need not be the
      // All that the full constructor defaults to.
      ExportJobSettingsId = exportJobSettingsId;
      AntiCollisionModel3D = antiCollisionModel3D;
      AntiCollisionProfile2D = antiCollisionProfile2D;
      RenderedModel3D = renderedModel3D;
      RenderedModelImage3D = renderedModelImage3D;
      // EngineeringDrawingBmg has no parameter here and stays false.
      EngineeringDrawing = engineeringDrawing;
      AntiCollisionModelIndividual3D = antiCollisionModelIndividual3D;
      RenderedModelIndividual3D = renderedModelIndividual3D;
      DrawingIndividual = drawingIndividual;
      // ProfileIndividual and MachineDocuments are not taken either, so both stay false.
      ProductImageIndividual = productImageIndividual;
      DoSaveAs = doSaveAs;
      QueryContext = queryContext as QueryContextFields ?? new QueryContextFields(queryContext);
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
      // Same assignments as the job constructor above, with the same members left at their
      // defaults; only the target differs.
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
      QueryContext = queryContext as QueryContextFields ?? new QueryContextFields(queryContext);
    }

    #endregion Constructors
  }
}
