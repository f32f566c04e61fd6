/*
 * Stores a box as min and max corners in its own local space, plus a Transforms matrix that places
 * and orients it in the world. Setting either corner recomputes the centre, the half-size extents
 * and the eight wireframe vertices. Render draws the box's twelve edges as lines through a
 * BasicEffect, using Transforms as the world matrix. Intersects runs a separating axis test over
 * fifteen axes after mapping the other box into this box's local space. Both methods read
 * Transforms when they are called, so the transform can change between frames.
 */
using System;
using AnarchyEngine.Core.Helpers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AnarchyEngine.Core.Collision
{
    /// <summary>
    /// Object oriented bounding box built from a minimum and maximum corner
    /// </summary>
    [Serializable]
    public class clsObjectOrientedBoundingBox
    {
        #region member variables
        protected Vector3 myMin;
        protected Vector3 myMax;
        /// <summary>
        /// Centre and extents are set only by UpdateFromMinMax, so they always match the corners
        /// last assigned.
        /// </summary>
        protected Vector3 myCenter;
        protected Vector3 myExtents;
        /// <summary>
        /// Eight vertices rebuilt by BuildBoxCorners; myIndexes refers to positions in this array,
        /// not to the library's corner order.
        /// </summary>
        private VertexPositionColor[] myPoints;
        /// <summary>
        /// Identity by default, so an untransformed box is drawn and tested in its own local
        /// coordinates.
        /// </summary>
        protected Matrix myTransforms = Matrix.Identity;
        private short[] myIndexes;
        /// <summary>
        /// Kept only to get the corner positions from the library.
        /// </summary>
        private BoundingBox myBounds;
        /// <summary>
        /// Created on the first Render and reused afterwards, so it stays bound to the device
        /// passed on that first call.
        /// </summary>
        private BasicEffect basicEffect;
        #endregion

        #region properties
        public Vector3 Min
        {
            get { return myMin; }
            // Each change recomputes the centre, extents and wireframe corners.
            set
            {
                myMin = value;
                UpdateFromMinMax();
            }
        }

        public Vector3 Max
        {
            get { return myMax; }
            set
            {
                myMax = value;
                UpdateFromMinMax();
            }
        }

        /// <summary>
        /// Local-space centre; Intersects moves the other box's centre into this box's space but
        /// uses this centre as it stands.
        /// </summary>
        public Vector3 Center
        {
            get { return myCenter; }
        }

        public Vector3 Extents
        {
            get { return myExtents; }
        }

        /// <summary>
        /// Intersects inverts this matrix, so it must be invertible for the test to give meaningful
        /// results.
        /// </summary>
        public Matrix Transforms
        {
            get { return myTransforms; }
            set { myTransforms = value; }
        }
        #endregion


        /// <summary>
        /// Draws the local corners through Transforms, so the lines show the same placement that
        /// Intersects tests.
        /// </summary>
        public void Render(GraphicsDevice graphics, Matrix view, Matrix proj)
        {
            // define vertex decleration
            graphics.VertexDeclaration = VertexPositionColor.VertexDeclaration;

            // assign basic effect to vertex buffer when not already loaded
            if (basicEffect == null)
            {
                basicEffect =
                new BasicEffect(graphics);

            }
            // setup render pipelines
            basicEffect.VertexColorEnabled = true;
            basicEffect.View = view;
            basicEffect.Projection = proj;
            basicEffect.World = Transforms;

            // render
            basicEffect.Begin();
            // Each pass draws the same 8 vertices as 12 line segments, read from 24 indices.
            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
            {
                pass.Begin();
                // draw
                graphics.DrawUserIndexedPrimitives<VertexPositionColor>(
                PrimitiveType.LineList, myPoints, 0, 8, myIndexes, 0, 12);
                pass.End();
            }
            basicEffect.End();
        }


        /// <summary>
        /// check for intersection between object oriented bounding boxes
        /// using the separating axis test
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Intersects(clsObjectOrientedBoundingBox other)
        {
            // Maps the other box's local space into this box's local space, so this box can be
            // tested as axis-aligned.
            Matrix otherToThisModelTransformation =
                other.Transforms *
                Matrix.Invert(myTransforms);

            Vector3 otherBoxCenterInThisModelSpace =
                Matrices.Multiply(other.Center,
                                 otherToThisModelTransformation);

            Vector3 otherExtents = other.Extents;

            // Vector from this centre to the other centre, in this box's space.
            Vector3 t = otherBoxCenterInThisModelSpace - myCenter;

            Matrix3 otherToThis = new Matrix3(otherToThisModelTransformation);
            // Absolute values give the other box's projected radius on each axis.
            Matrix3 absOtherToThis = Matrices.Abs(otherToThis);

            // ra is the distance between the centres projected on the axis being tested. On the
            // first six axes t2 holds the summed radii; on the nine cross axes rb and t2 hold each
            // box's radius, and they are added in the check.
            float ra, rb, t2;

            //A0
            ra = System.Math.Abs(t.X);
            // Example with both extents (1,1,1) and an identity mapping: t = (3,0,0) gives ra 3,
            // rb 1 and t2 2, so the boxes are separated; t = (2,0,0) gives 2 > 2 false, so boxes
            // that only touch count as overlapping.
            rb = Vector3.Dot(otherExtents, absOtherToThis.Column(0));
            t2 = myExtents.X + rb;
            if (ra > t2) return false;

            //A1
            ra = System.Math.Abs(t.Y);
            rb = Vector3.Dot(otherExtents, absOtherToThis.Column(1));
            t2 = myExtents.Y + rb;
            if (ra > t2) return false;

            //A2
            ra = System.Math.Abs(t.Z);
            rb = Vector3.Dot(otherExtents, absOtherToThis.Column(2));
            t2 = myExtents.Z + rb;
            if (ra > t2) return false;

            //B0
            ra = System.Math.Abs(Vector3.Dot(otherToThis.Row(0), t));
            // On the other box's axes, this box's extents are projected through a row of the
            // absolute mapping, and the other box's own extent on that axis is added unchanged.
            rb = Vector3.Dot(myExtents, absOtherToThis.Row(0));
            t2 = rb + otherExtents.X;
            if (ra > t2) return false;

            //B1
            ra = System.Math.Abs(Vector3.Dot(otherToThis.Row(1), t));
            rb = Vector3.Dot(myExtents, absOtherToThis.Row(1));
            t2 = rb + otherExtents.Y;
            if (ra > t2) return false;

            //B2
            ra = System.Math.Abs(Vector3.Dot(otherToThis.Row(2), t));
            rb = Vector3.Dot(myExtents, absOtherToThis.Row(2));
            t2 = rb + otherExtents.Z;
            if (ra > t2) return false;

            //A0xB0
            ra = System.Math.Abs((t.Z * otherToThis[0, 1]) - (t.Y *
            otherToThis[0, 2]));
            // The nine cross-axis tests each take two components of t, weighted by mapping
            // entries, together with two extents from each box; the comparison is strict, as in
            // the face-axis tests.
            rb = (myExtents.Y * absOtherToThis[0, 2]) + (myExtents.Z
            * absOtherToThis[0, 1]);
            t2 = (otherExtents.Y * absOtherToThis[2, 0]) +
            (otherExtents.Z
            * absOtherToThis[1, 0]);
            if (ra > rb + t2) return false;

            //A0xB1
            ra = System.Math.Abs((t.Z * otherToThis[1, 1]) - (t.Y *
            otherToThis[1, 2]));
            rb = (myExtents.Y * absOtherToThis[1, 2]) + (myExtents.Z
            * absOtherToThis[1, 1]);
            t2 = (otherExtents.X * absOtherToThis[2, 0]) +
            (otherExtents.Z
            * absOtherToThis[0, 0]);
            if (ra > rb + t2) return false;

            //A0xB2
            ra = System.Math.Abs((t.Z * otherToThis[2, 1]) - (t.Y *
            otherToThis[2, 2]));
            rb = (myExtents.Y * absOtherToThis[2, 2]) + (myExtents.Z
            * absOtherToThis[2, 1]);
            t2 = (otherExtents.X * absOtherToThis[1, 0]) +
            (otherExtents.Y
            * absOtherToThis[0, 0]);
            if (ra > rb + t2) return false;

            //A1xB0
            ra = System.Math.Abs((t.X * otherToThis[0, 2]) - (t.Z *
            otherToThis[0, 0]));
            rb = (myExtents.X * absOtherToThis[0, 2]) + (myExtents.Z
            * absOtherToThis[0, 0]);
            t2 = (otherExtents.Y * absOtherToThis[2, 1]) +
            (otherExtents.Z
            * absOtherToThis[1, 1]);
            if (ra > rb + t2) return false;

            //A1xB1
            ra = System.Math.Abs((t.X * otherToThis[1, 2]) - (t.Z *
            otherToThis[1, 0]));
            rb = (myExtents.X * absOtherToThis[1, 2]) + (myExtents.Z
            * absOtherToThis[1, 0]);
            t2 = (otherExtents.X * absOtherToThis[2, 1]) +
            (otherExtents.Z
            * absOtherToThis[0, 1]);
            if (ra > rb + t2) return false;

            //A1xB2
            ra = System.Math.Abs((t.X * otherToThis[2, 2]) - (t.Z *
            otherToThis[2, 0]));
            rb = (myExtents.X * absOtherToThis[2, 2]) + (myExtents.Z
            * absOtherToThis[2, 0]);
            t2 = (otherExtents.X * absOtherToThis[1, 1]) +
            (otherExtents.Y
            * absOtherToThis[0, 1]);
            if (ra > rb + t2) return false;

            //A2xB0
            ra = System.Math.Abs((t.Y * otherToThis[0, 0]) - (t.X *
            otherToThis[0, 1]));
            rb = (myExtents.X * absOtherToThis[0, 1]) + (myExtents.Y
            * absOtherToThis[0, 0]);
            t2 = (otherExtents.Y * absOtherToThis[2, 2]) +
            (otherExtents.Z
            * absOtherToThis[1, 2]);
            if (ra > rb + t2) return false;

            //A2xB1
            ra = System.Math.Abs((t.Y * otherToThis[1, 0]) - (t.X *
            otherToThis[1, 1]));
            rb = (myExtents.X * absOtherToThis[1, 1]) + (myExtents.Y
            * absOtherToThis[1, 0]);
            t2 = (otherExtents.X * absOtherToThis[2, 2]) +
            (otherExtents.Z
            * absOtherToThis[0, 2]);
            if (ra > rb + t2) return false;

            //A2xB2
            ra = System.Math.Abs((t.Y * otherToThis[2, 0]) - (t.X *
            otherToThis[2, 1]));
            rb = (myExtents.X * absOtherToThis[2, 1]) + (myExtents.Y
            * absOtherToThis[2, 0]);
            t2 = (otherExtents.X * absOtherToThis[1, 2]) +
            (otherExtents.Y
            * absOtherToThis[0, 2]);
            // If this last axis also fails to separate the boxes, all fifteen have been tried and
            // the method falls through to report overlap.
            if (ra > rb + t2) return false;

            /*no separating axis found,
            the two boxes overlap */
            return true;
        }

        /// <summary>
        /// Called by both constructors and both corner setters.
        /// </summary>
        protected void UpdateFromMinMax()
        {
            myCenter = (myMin + myMax) * 0.5f;
            // Half size; for example Min (0,0,0) and Max (2,4,6) give a centre of (1,2,3) and
            // extents of (1,2,3).
            myExtents = (myMax - myMin) * 0.5f;
            BuildBoxCorners();
        }

        /// <summary>
        /// Allocates new vertex and index arrays on each call, replacing the previous ones.
        /// </summary>
        protected void BuildBoxCorners()
        {
            myPoints = new VertexPositionColor[8];

            // use bounds functionality from xna to describe box corners
            myBounds = new BoundingBox(myMin, myMax);

            // retrieve corners
            Vector3[] corners = myBounds.GetCorners();

            // these points tested around a sample model's min max achieved good results
            myPoints[0] = new VertexPositionColor(corners[1],
            Color.Yellow);
            // Swapping corners 0 and 1, and 4 and 5 below, turns the library's order around each
            // face into a grid order, so on each face point 0 joins 1 and 2, and point 3 joins 1
            // and 2.
            myPoints[1] = new VertexPositionColor(corners[0],
            Color.Yellow);
            myPoints[2] = new VertexPositionColor(corners[2],
            Color.Yellow);
            myPoints[3] = new VertexPositionColor(corners[3],
            Color.Yellow);
            // Points 4 to 7 are the opposite face, in the same order as 0 to 3.
            myPoints[4] = new VertexPositionColor(corners[5],
            Color.Yellow);
            myPoints[5] = new VertexPositionColor(corners[4],
            Color.Yellow);
            myPoints[6] = new VertexPositionColor(corners[6],
            Color.Yellow);
            // The first eight index pairs trace the four edges of each face, and the last four
            // join matching corners across the faces, giving the 12 lines Render asks for.
            myPoints[7] = new VertexPositionColor(corners[7],
            Color.Yellow);

            // map out the geometry for rendering boxes
            myIndexes = new short[] {
                0,1, 0,2,
                1,3, 2,3,
                4,5, 4,6,
                5,7, 6,7,
                0,4, 1,5,
                2,6, 3,7
            };
        }

        #region constructors

        /// <summary>
        /// A zero-size box at the origin.
        /// </summary>
        public clsObjectOrientedBoundingBox()
        {
            // default
            myMin = Vector3.Zero;
            // With equal corners the extents are zero, so Intersects reports overlap only when the
            // other box reaches this single point.
            myMax = Vector3.Zero;
            UpdateFromMinMax();
        }

        /// <summary>
        /// The corners are stored as given, with no reordering; a min above max on an axis gives a
        /// negative extent on that axis.
        /// </summary>
        public clsObjectOrientedBoundingBox(Vector3 minVector, Vector3 maxVector)
        {
            myMin = minVector;
            myMax = maxVector;
            UpdateFromMinMax();
        }

        #endregion

    }

}
