/*
 * Perspective camera that adds a settable field of view.
 */
namespace MiviNor.Interface.ModelViewer
{
    public interface IPerspectiveCameraModel : ICameraModel
    {
        double FieldOfView { get; set; }
    }
}
