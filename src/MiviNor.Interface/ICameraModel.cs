using tgt = MiviNor.Interface.Visualization;

namespace MiviNor.Interface
{
    /// <summary>
    /// Contract for a viewer camera whose view is Position plus Look and Up directions, with
    /// Rotation layered on top as an animation. Pan and AdjustZoom return the resulting position
    /// and Rotate returns the resulting rotation, so callers can use the new value without reading
    /// the properties back. ResetPosition restores all four state values together.
    /// </summary>
    public interface ICameraModel
    {
        /// <summary>
        /// Current camera position in world coordinates
        /// </summary>
        tgt.IPoint3 Position { get; set; }
        /// <summary>
        /// Current camera up direction in world coordinates
        /// </summary>
        tgt.IVector3 UpDirection { get; set; }
        /// <summary>
        /// Current camera LookDirection in world coordinates
        /// </summary>
        tgt.IVector3 LookDirection { get; set; }
        /// <summary>
        /// Field Of View in degrees
        /// </summary>
        double FieldOfView { get; set; }
        /// <summary>
        /// Animated rotation that is added to Look & UpDirections
        /// </summary>
        tgt.IQuaternion Rotation { get; set; }
        /// <summary>
        /// Sets position in world coordinates
        /// </summary>
        tgt.IPoint3 Pan(tgt.IVector2 movement);
        /// <summary>
        /// Sets zoom based on the positive dimensional mapping to move position
        /// </summary>
        tgt.IPoint3 AdjustZoom(double zoomDelta);
        /// <summary>
        /// Generates animated rotation based on a the dimensional mapping, the currently rotation, and the movement vector
        /// </summary>
        tgt.IQuaternion Rotate(tgt.IVector2 movement);
        /// <summary>
        /// Resets Look, UpDirection, Rotation, and Position to their original values
        /// </summary>
        void ResetPosition();
    }
}
