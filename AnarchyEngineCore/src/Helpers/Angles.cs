using System;
using Microsoft.Xna.Framework;
using AnarchyEngine.Core.ObjectModel;

namespace AnarchyEngine.Core.Helpers
{
    /// <summary>
    /// Angle helpers. Angles are in degrees unless a name says otherwise.
    /// </summary>
    public static class Angles
    {
        /// <summary>
        /// Wraps an angle into [0, 360).
        /// </summary>
        public static float WrapAngle(float angle)
        {
            angle %= 360f;
            if (angle < 0)
                angle += 360f;
            return angle;
        }

        /// <summary>
        /// The screen-space bearing from one point to another, in [0, 360): 0 is along +X and 90
        /// along +Y, the same convention as clsObject2D.MoveForward.
        /// </summary>
        public static float AngleToTarget(Vector2 from, Vector2 to)
        {
            return WrapAngle(MathHelper.ToDegrees((float)Math.Atan2(to.Y - from.Y, to.X - from.X)));
        }

        /// <summary>
        /// The direct difference between two angles.
        /// </summary>
        public static float GetAngle(float angleA, float angleB)
        {
            return Math.Abs(angleA - angleB);
        }

        /// <summary>
        /// The difference between two angles the short way round.
        /// </summary>
        public static float GetShortAngle(float angleA, float angleB)
        {
            float angle = GetAngle(WrapAngle(angleA), WrapAngle(angleB));
            return Math.Min(angle, 360f - angle);
        }

        /// <summary>
        /// Converts a quaternion to Euler angles in radians; Y comes from asin, so it lies in
        /// [-90, 90] degrees and EulerQuadrant tells which half of the turn it is in.
        /// </summary>
        public static Vector3 QuaternionToEuler(Quaternion quat)
        {
            double sqw = quat.W * quat.W;
            double sqx = quat.X * quat.X;
            double sqy = quat.Y * quat.Y;
            double sqz = quat.Z * quat.Z;

            double vx = Math.Atan2(2.0 * (quat.Y * quat.Z + quat.X * quat.W), -sqx - sqy + sqz + sqw);
            double vy = Math.Asin(MathHelper.Clamp((float)(-2.0 * (quat.X * quat.Z - quat.Y * quat.W)), -1f, 1f));
            double vz = Math.Atan2(2.0 * (quat.X * quat.Y + quat.Z * quat.W), sqx - sqy - sqz + sqw);

            return new Vector3((float)vx, (float)vy, (float)vz);
        }

        /// <summary>
        /// The quadrant of an object's heading on the ground plane, from where its forward
        /// direction points: "D" for 0 to 90 degrees of yaw, "B" for 90 to 180, "C" for 180 to
        /// 270 and "A" for 270 to 360.
        /// </summary>
        public static string EulerQuadrant(clsObject3D obj)
        {
            Vector3 forward = Vector3.Transform(Vector3.Forward, obj.Rotation);

            if (forward.X <= 0)
                return forward.Z <= 0 ? "D" : "B";
            return forward.Z > 0 ? "C" : "A";
        }
    }
}
