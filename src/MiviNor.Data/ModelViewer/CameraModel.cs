/*
 * Holds a camera's position, up vector, look direction and accumulated rotation. Mouse-drag
 * rotation is built here, while panning, zooming and resetting are left to the orthographic and
 * perspective subclasses. The copy constructor lets one subclass be built from another, so
 * switching projection keeps the current view. Rotate assumes the orientation values are the
 * concrete Vector3 and Quaternion types, because it converts them with as-casts.
 */
using System;
using MiviNor.Data.Visualization;
using MiviNor.Interface.ModelViewer;
using MiviNor.Interface.Visualization;

namespace MiviNor.Data.ModelViewer
{
    public abstract class CameraModel : ICameraModel
    {
        public IPoint3 Position { get; set; }
        public IVector3 UpDirection { get; set; }
        public IVector3 LookDirection { get; set; }
        public IQuaternion Rotation { get; set; }

        protected CameraModel()
        {
            // Position and LookDirection stay null here, so every subclass constructor must set
            // them before Pan, Rotate or AdjustZoom is used.
            UpDirection = new Vector3(0, 1, 0);
            Rotation = new Quaternion(new Vector3(1, 0, 0), 0.4f);
        }

        protected CameraModel(ICameraModel camera)
        {
            Position = camera.Position;
            LookDirection = camera.LookDirection;
            UpDirection = camera.UpDirection;
            Rotation = camera.Rotation;
        }

        public abstract IPoint3 Pan(IVector2 movement, float magnitude);

        /// <summary>
        /// Multiplies the stored rotation by a small step and stores the result, so rotations build
        /// up across calls. Rotation has to be a concrete Quaternion, because the as-cast gives
        /// null for any other implementation.
        /// </summary>
        public IQuaternion Rotate(IVector2 movement)
        {
            Rotation = (Rotation as Quaternion) * CalcRotation(movement);

            return Rotation;
        }

        /// <summary>
        /// The up vector is made perpendicular to the view: perp = Up × Look, then realUp = Look ×
        /// perp. The drag direction turns that up vector about the look axis; for movement (0, 1),
        /// the angle is atan2(-1, -0) = -π/2. The result is a fixed 2-degree (π/180·2 ≈ 0.0349)
        /// rotation about the turned vector. Only the drag direction matters, because the drag
        /// length never reaches the angle.
        /// </summary>
        private Quaternion CalcRotation(IVector2 movement)
        {
            Vector3 perp = Vector3.CrossProduct((UpDirection as Vector3), (LookDirection as Vector3));

            Vector3 realUpDirection = Vector3.CrossProduct((LookDirection as Vector3), perp);

            double angle = Math.Atan2(-movement.Y, -movement.X);
            Quaternion rotation = new Quaternion(LookDirection, (float)angle);

            return new Quaternion(ApplyQuaternion(realUpDirection, rotation), (float)(Math.PI / 180 * 2));
        }

        /// <summary>
        /// Rotates a vector with the sandwich product q·v·q*, treating the vector as a pure
        /// quaternion (w = 0). The quaternion passed in is normalized in place first, because the
        /// conjugate equals the inverse only for a unit quaternion. The w part of the result is
        /// dropped.
        /// </summary>
        private static IVector3 ApplyQuaternion(IVector3 vec, Quaternion quaternion)
        {
            quaternion.Normalize();

            var toInverse = new Quaternion(quaternion);
            toInverse.Conjugate();

            var vecAsQuat = new Quaternion(vec.X, vec.Y, vec.Z, 0);

            var result = quaternion * vecAsQuat * toInverse;

            return new Vector3(result.X, result.Y, result.Z);
        }

        public abstract IPoint3 AdjustZoom(double zoomDelta);

        public abstract void ResetPosition();
    }
}
