/*
 * Orthographic camera that adds a view width and near and far plane distances.
 */
namespace MiviNor.Interface.ModelViewer
{
    public interface IOrthographicCameraModel : ICameraModel
    {
        double Width { get; set; }
        double NearPlaneDistance { get; set; }
        double FarPlaneDistance { get; set; }
    }
}
