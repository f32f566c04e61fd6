using System;
using Microsoft.Xna.Framework;

namespace AnarchyEngine.Core.Helpers
{
    /// <summary>
    /// Matrix helpers for the collision tests.
    /// </summary>
    public static class Matrices
    {
        /// <summary>
        /// Transforms a point by a matrix (row vector times matrix).
        /// </summary>
        public static Vector3 Multiply(Vector3 v, Matrix m)
        {
            return Vector3.Transform(v, m);
        }

        /// <summary>
        /// The absolute value of each element.
        /// </summary>
        public static Matrix3 Abs(Matrix3 m)
        {
            Matrix3 result = new Matrix3();
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                    result[r, c] = Math.Abs(m[r, c]);
            return result;
        }
    }
}
