/*
 * Camera state given as position, up and look directions and rotation, with pan, zoom, rotate and
 * reset operations.
 */
using MiviNor.Interface.Visualization;

namespace MiviNor.Interface.ModelViewer
{
    public interface ICameraModel
    {
        IPoint3 Position { get; set; }
        IVector3 UpDirection { get; set; }
        IVector3 LookDirection { get; set; }
        IQuaternion Rotation { get; set; }
        /// <summary>
        /// magnitude defaults to 1, and the result is a point.
        /// </summary>
        IPoint3 Pan(IVector2 movement, float magnitude = 1);
        IPoint3 AdjustZoom(double zoomDelta);
        IQuaternion Rotate(IVector2 movement);
        void ResetPosition();
    }
}
