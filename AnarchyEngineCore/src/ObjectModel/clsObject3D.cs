/*
 * Keeps a 3D object's position, rotation and uniform scale, and turns them into world and view
 * matrices. Two separate settings choose the maths. RotationType picks whether orientation is
 * driven by degree angles (yaw, pitch and roll, with the quaternion rebuilt after each change) or
 * by composing quaternions directly. TranslationType picks whether movement follows only the yaw
 * heading or the full rotation. The directional helpers all pass through Rotate or Translate, so
 * those two methods hold the mode logic that the matrices later read.
 */
using System;
using Microsoft.Xna.Framework;
using AnarchyEngine.Core.Helpers;

namespace AnarchyEngine.Core.ObjectModel
{
    [Serializable]
    public class clsObject3D : clsObjectComponent, iObject3D
    {
        #region variables
        // Core orientation properties
        protected Vector3 myPosition = Vector3.Zero;		// Cartesian coordinates in 3D space
        protected Quaternion myRotation = Quaternion.Identity;	// Rotation as a quaternion

        // Other properties
        protected enTranslationType myTranslationType = enTranslationType.Quaternion;	// Translation type
        protected enRotationType myRotationType = enRotationType.Quaternion;		// Rotation type
        /// <summary>
        /// Angles are in degrees and converted with ToRadians wherever a matrix or quaternion is
        /// built; only the Euler code paths ever update them.
        /// </summary>
        protected float myYaw;
        protected float myPitch;
        protected float myRoll;
        /// <summary>
        /// Uniform scale, used only by World; View leaves it out.
        /// </summary>
        protected float myScale = 1f;
        #endregion

        #region getters & setters
        public Vector3 Position
        {
            get { return myPosition; }
            set { myPosition = value; }
        }

        public Quaternion Rotation
        {
            get { return myRotation; }
            set { myRotation = value; }
        }

        public float Yaw
        {
            get
            {
                // Euler mode returns the stored angle. Quaternion mode recovers the yaw from
                // myRotation through Angles.QuaternionToEuler and adjusts it by the label from
                // Angles.EulerQuadrant. For example, label D with a Y of 0.5 rad gives about
                // 28.65, and label A with -0.5 rad gives about 331.35; an unmatched label gives 0.
                switch (myRotationType)
                {
                    case enRotationType.Euler:
                        return myYaw;
                    case enRotationType.Quaternion:
                        Vector3 rotation = Angles.QuaternionToEuler(myRotation);
                        switch (Angles.EulerQuadrant(this))
                        {
                            case "A":
                                return 360 + MathHelper.ToDegrees(rotation.Y);
                            case "B":
                                return 180 - MathHelper.ToDegrees(rotation.Y);
                            case "C":
                                return 180 + (MathHelper.ToDegrees(rotation.Y) * -1);
                            case "D":
                                return 0 + MathHelper.ToDegrees(rotation.Y);
                        }
                        return 0;
                    default:
                        return 0;
                }
            }
            set
            {
                // Only Euler mode stores a yaw, and it rebuilds myRotation from all three angles
                // so Rotation, World and View agree; in Quaternion mode an assignment has no
                // effect.
                switch (myRotationType)
                {
                    case enRotationType.Euler:
                        myYaw = Angles.WrapAngle(value);
                        myRotation =
                            Quaternion.CreateFromYawPitchRoll(
                                MathHelper.ToRadians(myYaw),
                                MathHelper.ToRadians(myPitch),
                                MathHelper.ToRadians(myRoll));
                        break;
                }
            }
        }

        public float Scale
        {
            get { return myScale; }
            set { myScale = value; }
        }

        public Matrix World
        {
            get
            {
                switch (myRotationType)
                {
                    case enRotationType.Euler:
                        // XNA uses row vectors, so this applies scale, then rotation, then
                        // translation. With scale 2, no rotation and position (1,0,0), the local
                        // point (1,0,0) ends at (3,0,0).
                        return Matrix.CreateScale(myScale) *
                            Matrix.CreateFromYawPitchRoll(
                                MathHelper.ToRadians(myYaw),
                                MathHelper.ToRadians(myPitch),
                                MathHelper.ToRadians(myRoll)) *
                            Matrix.CreateTranslation(myPosition);
                    case enRotationType.Quaternion:
                        return Matrix.CreateScale(myScale) *
                            Matrix.CreateFromQuaternion(myRotation) *
                            Matrix.CreateTranslation(myPosition);
                    default:
                        return Matrix.Identity;
                }
            }
        }

        public Matrix View
        {
            get
            {
                switch (myRotationType)
                {
                    case enRotationType.Euler:
                        // Looks from Position along Forward turned by the degree angles; the up
                        // vector comes from myRotation, which the Euler paths rebuild from those
                        // same angles.
                        return Matrix.CreateLookAt(
                            Position,
                            Position + Vector3.Transform(Vector3.Forward,
                                Matrix.CreateFromYawPitchRoll(
                                    MathHelper.ToRadians(myYaw),
                                    MathHelper.ToRadians(myPitch),
                                    MathHelper.ToRadians(myRoll))),
                            Vector3.Transform(Vector3.Up, Rotation));
                    case enRotationType.Quaternion:
                        // The view is the inverse of the unscaled world transform, so it maps
                        // world points into the object's own frame.
                        Matrix view = Matrix.CreateFromQuaternion(myRotation) *
                            Matrix.CreateTranslation(myPosition);
                        return Matrix.Invert(view);
                    default:
                        return Matrix.Identity;
                }
            }
        }

        public enTranslationType TranslationType
        {
            get { return myTranslationType; }
            set { myTranslationType = value; }
        }

        public enRotationType RotationType
        {
            get { return myRotationType; }
            set { myRotationType = value; }
        }
        #endregion

        #region methods
        public void Translate(Vector3 vector)
        {
            switch (myTranslationType)
            {
                // Turns the vector about the up axis by myYaw only, so pitch and roll never tilt
                // the motion and MoveForward never changes Y.
                case enTranslationType.Euler:
                    myPosition += Vector3.Transform(vector,
                        Matrix.CreateFromAxisAngle(Vector3.Up, MathHelper.ToRadians(myYaw)));
                    break;
                case enTranslationType.Quaternion:
                    // Moves along the object's own axes, so pitch and roll tilt the motion.
                    myPosition += Vector3.Transform(vector, myRotation);
                    break;
            }
        }

        public void Rotate(float yaw, float pitch, float roll)
        {
            switch (myRotationType)
            {
                case enRotationType.Euler:
                    // Adds the deltas to the stored degrees and wraps each one, then rebuilds
                    // myRotation so both forms agree.
                    myYaw = Angles.WrapAngle(myYaw + yaw);
                    myPitch = Angles.WrapAngle(myPitch + pitch);
                    myRoll = Angles.WrapAngle(myRoll + roll);
                    myRotation =
                        Quaternion.CreateFromYawPitchRoll(
                            MathHelper.ToRadians(myYaw),
                            MathHelper.ToRadians(myPitch),
                            MathHelper.ToRadians(myRoll));
                    break;
                case enRotationType.Quaternion:
                    Quaternion change =
                        Quaternion.CreateFromYawPitchRoll(
                            MathHelper.ToRadians(yaw),
                            MathHelper.ToRadians(pitch),
                            MathHelper.ToRadians(roll));
                    // Multiplying on the right applies the increment about the object's current
                    // local axes; the stored degree angles stay as they were.
                    myRotation *= change;
                    break;
            }
        }

        public void Slerp(Quaternion quaternion, float interpolation)
        {
            // An interpolation of 0 keeps the current rotation and 1 takes the given one.
            myRotation = Quaternion.Slerp(myRotation, quaternion, interpolation);
        }

        // level out pitch and roll, keeping the current heading
        public void Orientate(float interpolation)
        {
            // Zeroing X and Z keeps only the turn about the up axis; the result is renormalised
            // before the slerp.
            Quaternion level = Quaternion.Normalize(new Quaternion(0, myRotation.Y, 0, myRotation.W));
            Slerp(level, interpolation);
        }

        public void LookAt(Vector3 target, float interpolation)
        {
            switch (myRotationType)
            {
                case enRotationType.Euler:
                    // Euler mode turns only the yaw: both points are projected onto the XZ plane,
                    // and pitch and roll are kept.
                    Vector2 source = new Vector2(myPosition.X, myPosition.Z);
                    Vector2 destination = new Vector2(target.X, target.Z);
                    float targetYaw = Angles.AngleToTarget(source, destination);
                    // The heading from Angles.AngleToTarget is negated, shifted by -90 degrees and
                    // wrapped before it is compared with myYaw.
                    targetYaw = Angles.WrapAngle(targetYaw * -1 - 90);
                    float angle = Angles.GetAngle(myYaw, targetYaw);
                    float shortAngle = Angles.GetShortAngle(myYaw, targetYaw);

                    // turn the shortest way round
                    if (angle > shortAngle)
                    {
                        // When this branch runs, the target moves a full turn past the 0/360 seam
                        // so the lerp crosses it. For example, myYaw 350 and targetYaw 10 become
                        // 350 and 370, and interpolation 0.5 gives 360 rather than 180. A yaw of
                        // exactly 180 shifts nothing.
                        if (myYaw > 180)
                            targetYaw += 360;
                        if (myYaw < 180)
                            targetYaw -= 360;
                    }

                    // Each call covers the given fraction of the remaining gap, so repeated calls
                    // ease toward the target; the result is wrapped and myRotation rebuilt.
                    myYaw = Angles.WrapAngle(MathHelper.Lerp(myYaw, targetYaw, interpolation));
                    myRotation =
                        Quaternion.CreateFromYawPitchRoll(
                            MathHelper.ToRadians(myYaw),
                            MathHelper.ToRadians(myPitch),
                            MathHelper.ToRadians(myRoll));
                    break;
                case enRotationType.Quaternion:
                    Vector3 direction = target - myPosition;
                    Vector3 forward = Vector3.Forward;
                    direction.Normalize();
                    // Acos of the dot product of two unit vectors gives the angle from Forward to
                    // the target (0 to π), and the cross product gives the axis. The rotation is
                    // measured from Forward, not added to the current one.
                    float turnAngle = (float)Math.Acos(Vector3.Dot(direction, forward));
                    Vector3 axis = Vector3.Cross(forward, direction);
                    axis.Normalize();

                    // When direction lies along Forward the cross product is zero and normalising
                    // it yields NaN; these components are zeroed so CreateFromAxisAngle gets
                    // finite input.
                    if (float.IsNaN(axis.X))
                        axis.X = 0;
                    if (float.IsNaN(axis.Y))
                        axis.Y = 0;
                    if (float.IsNaN(axis.Z))
                        axis.Z = 0;

                    Quaternion targetRotation = Quaternion.CreateFromAxisAngle(axis, turnAngle);
                    // The rotation is approached by slerp, so repeated calls converge on the
                    // target.
                    Slerp(targetRotation, interpolation);
                    break;
            }
        }

        public void YawLeft(float amount)
        {
            // The six turning helpers pass a signed amount in degrees on one axis to Rotate, so
            // RotationType decides how it is applied.
            Rotate(1 * amount, 0, 0);
        }

        public void YawRight(float amount)
        {
            Rotate(-1 * amount, 0, 0);
        }

        public void PitchUp(float amount)
        {
            Rotate(0, 1 * amount, 0);
        }

        public void PitchDown(float amount)
        {
            Rotate(0, -1 * amount, 0);
        }

        public void RollLeft(float amount)
        {
            Rotate(0, 0, 1 * amount);
        }

        public void RollRight(float amount)
        {
            Rotate(0, 0, -1 * amount);
        }

        public void MoveForward(float amount)
        {
            // The six movement helpers scale an XNA unit direction (Forward is -Z) and go through
            // Translate, so TranslationType decides whether they follow the heading or the full
            // rotation.
            Translate(Vector3.Forward * amount);
        }

        public void MoveBackward(float amount)
        {
            Translate(Vector3.Backward * amount);
        }

        public void StrafeUp(float amount)
        {
            Translate(Vector3.Up * amount);
        }

        public void StrafeDown(float amount)
        {
            Translate(Vector3.Down * amount);
        }

        public void StrafeLeft(float amount)
        {
            Translate(Vector3.Left * amount);
        }

        public void StrafeRight(float amount)
        {
            Translate(Vector3.Right * amount);
        }
        #endregion

        #region constructors
        public clsObject3D(clsObjectBaseManager objectManager, string objectID)
            : base(objectManager, objectID)
        {
        }

        /// <summary>
        /// Leaves the manager and ID null, since the base constructor it calls sets nothing.
        /// </summary>
        public clsObject3D()
            : base()
        {
        }
        #endregion
    }
}
