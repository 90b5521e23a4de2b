namespace MiviNor.ThreeDCore
{
    /// <summary>
    /// Preset views that ThreeDCore.ResetCameraView snaps to. Rear is the back view under the
    /// name the view menu uses.
    /// </summary>
    public enum CameraAngle
    {
        Default,
        Front,
        Back,
        Left,
        Right,
        Top,
        Bottom,
        Isometric,
        Rear = Back
    }
}
