/*
 * Implements an orthographic camera whose zoom is a view width instead of a distance. Pan and
 * AdjustZoom return a position and leave Position unchanged, so the caller has to apply the
 * returned value. The view starts at (0,0,200) looking down -Z with width 200, and ResetPosition
 * restores those values.
 */
using MiviNor.Data.Visualization;
using MiviNor.Interface.ModelViewer;
using MiviNor.Interface.Visualization;

namespace MiviNor.Data.ModelViewer
{
    public class OrthographicCameraModel : CameraModel, IOrthographicCameraModel
    {
        public double Width { get; set; }
        public double NearPlaneDistance { get; set; }
        public double FarPlaneDistance { get; set; }

        public OrthographicCameraModel()
        {
            Position = new Point3(0, 0, 200);
            LookDirection = new Vector3(0, 0, -1);

            Width = 200;
        }

        /// <summary>
        /// Position, look direction and rotation come from the other camera, but Width always
        /// starts again at 200, so the zoom level is not kept.
        /// </summary>
        public OrthographicCameraModel(ICameraModel camera)
            : base(camera)
        {
            Width = 200;
        }

        /// <summary>
        /// Moves along the screen axes, xAxis = Up × Look and yAxis = Look × xAxis, both
        /// normalized. The step grows with Width: for Width 200 and movement (10, 0), 10·200/30 ≈
        /// 66.7, and ×0.22 ≈ 14.7 units along xAxis. The magnitude argument is not used.
        /// </summary>
        public override IPoint3 Pan(IVector2 movement, float magnitude)
        {
            Point3 newPosition = Position as Point3;
            const float coefficient = 0.22f;
            Vector3 xAxis = Vector3.CrossProduct((UpDirection as Vector3), (LookDirection as Vector3));
            Vector3 yAxis = Vector3.CrossProduct((LookDirection as Vector3), xAxis);

            xAxis.Normalize();
            yAxis.Normalize();

            movement = ((movement as Vector2) * (float)(Width / 30));

            newPosition = newPosition + xAxis * movement.X * coefficient + yAxis * movement.Y * coefficient;

            return newPosition;
        }

        /// <summary>
        /// Changes Width by 5% each step: 200 becomes 210 for a positive delta and 190 otherwise,
        /// and a delta of zero also shrinks it. Width is kept at 1 or more, and Position is
        /// returned unchanged because orthographic zoom does not move the camera.
        /// </summary>
        public override IPoint3 AdjustZoom(double zoomDelta)
        {
            Width = Width + (zoomDelta > 0 ? Width / 20 : Width / -20);
            if (Width < 1)
                Width = 1;

            return Position;
        }

        /// <summary>
        /// Position and LookDirection are changed in place, component by component, while Rotation
        /// is replaced with the default from the base constructor. UpDirection is not reset.
        /// </summary>
        public override void ResetPosition()
        {
            Position.X = 0;
            Position.Y = 0;
            Position.Z = 200;
            LookDirection.X = 0;
            LookDirection.Y = 0;
            LookDirection.Z = -1;
            Rotation = new Quaternion(new Vector3(1, 0, 0), 0.4f);
            Width = 200;
        }
    }
}
