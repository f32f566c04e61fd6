/*
 * Holds a 2D position and a heading in degrees, and remembers the position before the last change.
 * Movement goes along the heading. Face and Evade turn by a fixed step toward, or away from, a
 * target's bearing, and Facing tests whether the heading is within a threshold of that bearing.
 * Turns go through Angle, so every heading is passed through Angles.WrapAngle.
 */
using System;

using AnarchyEngine;
using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.Camera;
using Microsoft.Xna.Framework;

namespace AnarchyEngine.Core.ObjectModel
{
    public class clsObject2D : ObjectModel.clsObjectComponent, iObject2D
    {
        #region AnarchyEngine Variables

        protected Vector2 myPosition;
        protected Vector2 myOldPosition;
        protected float myAngle;

        #endregion

        #region AnarchyEngine Properties

        public Vector2 Position
        {
            get { return myPosition; }
            set
            {
                // Each whole-vector assignment saves the previous value, so OldPosition always
                // lags one change behind.
                myOldPosition = myPosition;
                myPosition = value;
            }
        }

        public Vector2 OldPosition
        {
            get { return myOldPosition; }
        }

        public float X
        {
            get { return myPosition.X; }
            set
            {
                // Setting one axis updates only that axis of OldPosition; the other axis keeps its
                // earlier saved value.
                myOldPosition.X = myPosition.X;
                myPosition.X = value;
            }
        }

        public float Y
        {
            get { return myPosition.Y; }
            set
            {
                myOldPosition.Y = myPosition.Y;
                myPosition.Y = value;
            }
        }

        public float Angle
        {
            get { return myAngle; }
            set { myAngle = Angles.WrapAngle(value); }
        }

        #endregion

        #region AnarchyEngine Methods

        public void MoveForward(float amountPixels)
        {
            // Saves the full position first; the X and Y setters below then re-save each axis with
            // the same values, so OldPosition ends as the pre-move point. At a heading of 90 and
            // an amount of 5, cos is about 0 and sin is 1, so only Y grows by 5.
            myOldPosition = myPosition;
            X += (float)Math.Cos((double)MathHelper.ToRadians(myAngle)) * amountPixels;
            Y += (float)Math.Sin((double)MathHelper.ToRadians(myAngle)) * amountPixels;
        }

        public void MoveBackward(float amountPixels)
        {
            myOldPosition = myPosition;
            X -= (float)Math.Cos((double)MathHelper.ToRadians(myAngle)) * amountPixels;
            Y -= (float)Math.Sin((double)MathHelper.ToRadians(myAngle)) * amountPixels;
        }

        public void TurnLeft(float amountDegrees)
        {
            // Left is a decreasing angle and right an increasing one.
            Angle -= amountDegrees;
        }

        public void TurnRight(float amountDegrees)
        {
            Angle += amountDegrees;
        }

        public void Face(float amountDegrees, Vector2 targetPosition)
        {
            // Takes the bearing to the target minus the current heading and lifts a negative
            // result by 360. For a bearing of 10 and a heading of 350: -340 becomes 20, which is
            // not over 180, so the heading increases. For a bearing of 350 and a heading of 10,
            // the result is 340, so the heading decreases.
            float angle = Angles.AngleToTarget(Position, targetPosition);
            angle -= Angle;

            if (angle < 0)
            {
                angle += 360f;
            }

            // turn left
            if (angle > 180f)
            {
                Angle -= amountDegrees;
            }
            else
            {
                Angle += amountDegrees;
            }
        }

        public void Evade(float amountDegrees, Vector2 targetPosition)
        {
            // The same as Face, but it uses the bearing from the target to this object, so it
            // steers toward the direction that points away from the target.
            float angle = Angles.AngleToTarget(targetPosition, Position);
            angle -= Angle;

            if (angle < 0)
            {
                angle += 360f;
            }

            // turn left
            if (angle > 180f)
            {
                Angle -= amountDegrees;
            }
            else
            {
                Angle += amountDegrees;
            }
        }

        public bool Facing(float thresholdDegrees, Vector2 targetPosition)
        {
            float angle = Angles.AngleToTarget(Position, targetPosition);
            // The short way round, so a range crossing the wrap point is handled.
            float facing = Angles.GetShortAngle(Angle, angle);

            // The threshold is inclusive, so an exact match of the gap counts as facing.
            if (facing <= thresholdDegrees)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Constructor

        public clsObject2D()
            : base()
        {

        }

        public clsObject2D(clsObjectBaseManager objectManager, string objectID)
            : base(objectManager, objectID)
        {

        }

        #endregion

    }
}
