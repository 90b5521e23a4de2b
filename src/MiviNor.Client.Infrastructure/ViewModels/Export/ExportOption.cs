namespace MiviNor.Client.Infrastructure.ViewModels.Export
{
    /// <summary>
    /// The assembly-level export choices, by the OptionId the server gives them (its ExportJobOption ids).
    /// </summary>
    public enum ExportOption
    {
        AntiCollisionModel3D = 1,
        RenderedModel3D = 2,
        RenderedModelImage3D = 3,
        Drawing2D = 8,
        AntiCollisionProfile2D = 9,
        BmgDrawing = 12
    }
}
