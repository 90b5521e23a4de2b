/*
 * Implements a perspective camera that pans in proportion to its distance from the origin and
 * zooms by moving a fixed distance along the view direction. Pan and AdjustZoom return a new
 * position and leave Position unchanged, so the caller must apply the result. By default the
 * camera sits at (0,-100,200) looking at the origin, since Position + LookDirection = (0,0,0),
 * with a 25 field of view.
 */
using System;
using MiviNor.Data.Visualization;
using MiviNor.Interface.ModelViewer;
using MiviNor.Interface.Visualization;

namespace MiviNor.Data.ModelViewer
{
    public class PerspectiveCameraModel : CameraModel, IPerspectiveCameraModel
    {
        public double FieldOfView { get; set; }

        public PerspectiveCameraModel()
        {
            Position = new Point3(0, -100, 200);
            LookDirection = new Vector3(0, 100, -200);

            FieldOfView = 25;
        }

        /// <summary>
        /// The copied camera keeps its pose, but FieldOfView is reset to 25.
        /// </summary>
        public PerspectiveCameraModel(ICameraModel camera)
            : base(camera)
        {
            FieldOfView = 25;
        }

        /// <summary>
        /// The pan step is scaled by |Position|·magnitude/1000, so a more distant camera moves
        /// farther for the same drag. At the default position, |(0,-100,200)| ≈ 223.6, so with
        /// magnitude 1 each movement unit moves about 0.224 along the normalized screen axes, Up ×
        /// Look and Look × that.
        /// </summary>
        public override IPoint3 Pan(IVector2 movement, float magnitude)
        {
            Point3 newPosition = Position as Point3;
            var globalCursorPosition = new Vector3(newPosition.X, newPosition.Y, newPosition.Z);

            const float multiplyCoefficient = 1000.0f;
            float kScale = globalCursorPosition.Length * magnitude / multiplyCoefficient;

            Vector3 xAxis = Vector3.CrossProduct((UpDirection as Vector3), (LookDirection as Vector3));
            Vector3 yAxis = Vector3.CrossProduct((LookDirection as Vector3), xAxis);

            xAxis.Normalize();
            yAxis.Normalize();

            newPosition = newPosition + xAxis * movement.X * kScale + yAxis * movement.Y * kScale;

            return newPosition;
        }

        /// <summary>
        /// A delta smaller in magnitude than double.Epsilon counts as zero, and the position is
        /// returned unchanged. Otherwise the step is a fixed 100/10 = 10 units along the normalized
        /// look direction, with the direction passed through Inverse first when the delta is
        /// positive. The size of the delta never changes the step.
        /// </summary>
        public override IPoint3 AdjustZoom(double zoomDelta)
        {
            if (Math.Abs(zoomDelta) < double.Epsilon)
                return Position;

            // The look direction is copied into a new vector so that normalizing and inverting do
            // not change the camera's own LookDirection.
            Vector3 lookDirectionTemp = new Vector3(LookDirection);
            lookDirectionTemp.Normalize();

            if (zoomDelta > 0)
                lookDirectionTemp.Inverse();

            const double kZoom = 100;
            lookDirectionTemp *= (float)kZoom / 10;

            return (Position as Point3) + lookDirectionTemp;
        }

        /// <summary>
        /// Rotation is set in place to the identity quaternion (0,0,0,1), not to the 0.4 default
        /// from the base constructor, and UpDirection is left as it was.
        /// </summary>
        public override void ResetPosition()
        {
            Position.X = 0;
            Position.Y = -100;
            Position.Z = 200;
            Rotation.X = 0;
            Rotation.Y = 0;
            Rotation.Z = 0;
            Rotation.W = 1;
            LookDirection.X = 0;
            LookDirection.Y = 100;
            LookDirection.Z = -200;
        }
    }
}
