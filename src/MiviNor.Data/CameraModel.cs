/*
 * Holds a camera pose (position, up and look vectors, field of view and an accumulated rotation
 * quaternion) and turns 2D input into camera changes. Pan and AdjustZoom work out a new position
 * from Position and LookDirection and return it without storing it. Rotate multiplies an
 * incremental quaternion into Rotation and stores the result. Several methods cast the interface
 * properties to Point3, Vector3 or Quaternion, so those properties are expected to hold these
 * concrete types.
 */
using System;

using MiviNor.Data.Visualization;

using MiviNor.Interface;

using MiviNor.Interface.Visualization;

namespace MiviNor.Data
{
    public class CameraModel : ICameraModel
    {
        public IPoint3 Position
        { get; set; }

        public IVector3 UpDirection
        { get; set; }

        public IVector3 LookDirection
        { get; set; }

        public double FieldOfView
        { get; set; }

        public IQuaternion Rotation
        { get; set; }

        public CameraModel()
        {
            this.Position = new Point3(0f, -100f, 200f);
            this.UpDirection = new Vector3(0f, 1f, 0f);
            // The default look vector is the origin minus the default position, (0,0,0) -
            // (0,-100,200) = (0,100,-200), so the camera starts aimed at the origin.
            this.LookDirection = new Vector3(0f, 100f, -200f);
            this.Rotation = new Quaternion();
            this.FieldOfView = 25d;
        }

        public IPoint3 Pan(IVector2 movement)
        {
            Point3 position = this.Position as Point3;
            // Panning is scaled by the sum of the absolute coordinates divided by 1000, so steps
            // grow with distance from the origin; the default position gives (0+100+200)/1000 =
            // 0.3.
            float distancemultiplier = (((position.X < 0f ? position.X * -1f : position.X) + (position.Y < 0f ? position.Y * -1f : position.Y) + (position.Z < 0f ? position.Z * -1f : position.Z)) / 1000f);

            // With the defaults, Up x Look = (-200,0,0) and Look x that = (0,40000,20000);
            // normalizing only afterwards does not change the second axis's direction.
            Vector3 vecgup = Vector3.CrossProduct(this.UpDirection as Vector3, this.LookDirection as Vector3);
            Vector3 vecgright = Vector3.CrossProduct(this.LookDirection as Vector3, vecgup);
            vecgup.Normalize();
            vecgright.Normalize();

            position = position + vecgup * movement.X * distancemultiplier + vecgright * movement.Y * distancemultiplier;

            return position;
        }

        public IPoint3 AdjustZoom(double zoomDelta)
        {
            // A delta near zero returns the current Position object itself.
            if (Math.Abs(zoomDelta) < double.Epsilon)
            {
                return this.Position;
            }

            Vector3 zoomvec = new Vector3(this.LookDirection);
            zoomvec.Normalize();
            // Only the sign of zoomDelta chooses the direction; the step length is 10 times the
            // normalized look vector.
            if (zoomDelta > 0.0)
            {
                zoomvec.Inverse();
            }

            zoomvec *= 10f;

            return this.Position as Point3 + zoomvec;
        }

        public IQuaternion Rotate(IVector2 movement)
        {
            // The increment is multiplied on the right of the accumulated rotation, and the
            // product replaces Rotation.
            this.Rotation = (this.Rotation as Quaternion) * this.CalcRotation(movement);
            return this.Rotation;
        }

        private Quaternion CalcRotation(IVector2 movement)
        {
            Vector3 vecgup = Vector3.CrossProduct(this.UpDirection as Vector3, this.LookDirection as Vector3);
            Vector3 vecgright = Vector3.CrossProduct(this.LookDirection as Vector3, vecgup);

            // The drag direction sets the roll angle, e.g. movement (0,1) gives Atan2(-1,-0) =
            // -π/2; vecgright is turned by that angle about LookDirection to get the rotation
            // axis.
            double rollangle = Math.Atan2(-movement.Y, -movement.X); //in radians
            Quaternion rollquaternion = new Quaternion(this.LookDirection, (float)rollangle);
            // Each call rotates by a fixed 0.034906585 radians (2 degrees), whatever the movement
            // length.
            return new Quaternion(ApplyQuaternion(vecgright, rollquaternion), 0.034906585f);
        }

        private static IVector3 ApplyQuaternion(IVector3 vec, Quaternion quaternion)
        {
            // Normalizing first makes the conjugate the inverse, so q·v·q* rotates the vector; the
            // caller's quaternion is normalized in place.
            quaternion.Normalize();
            Quaternion invQuaternion = new Quaternion(quaternion);
            invQuaternion.Conjugate();

            Quaternion v = new Quaternion(vec.X, vec.Y, vec.Z, 0.0f);

            Quaternion result = quaternion * v * invQuaternion;

            return new Vector3(result.X, result.Y, result.Z);
        }

        public void ResetPosition()
        {
            // Resets the existing objects in place: position and look vector go back to the
            // constructor defaults and Rotation to identity (0,0,0,1), while UpDirection and
            // FieldOfView are left unchanged.
            this.Position.X = 0f;
            this.Position.Y = -100f;
            this.Position.Z = 200f;

            this.Rotation.X = 0;
            this.Rotation.Y = 0;
            this.Rotation.Z = 0;
            this.Rotation.W = 1f;

            this.LookDirection.X = 0f;
            this.LookDirection.Y = 100f;
            this.LookDirection.Z = -200f;
        }
    }
}
