/*
 * Holds a 3x3 float grid copied from the upper-left of an XNA Matrix. It offers indexed get and
 * set, and returns any row or column as a Vector3.
 */
using Microsoft.Xna.Framework;

namespace AnarchyEngine.Core.Helpers
{
    /// <summary>
    /// The rotation part (upper-left 3x3) of a matrix. Row i is (M[i,0], M[i,1], M[i,2]).
    /// </summary>
    public class Matrix3
    {
        /// <summary>
        /// Both indices run 0 to 2; any other value throws from the array access.
        /// </summary>
        private float[,] myValues = new float[3, 3];

        public float this[int row, int column]
        {
            get { return myValues[row, column]; }
            set { myValues[row, column] = value; }
        }

        public Vector3 Row(int row)
        {
            return new Vector3(myValues[row, 0], myValues[row, 1], myValues[row, 2]);
        }

        public Vector3 Column(int column)
        {
            return new Vector3(myValues[0, column], myValues[1, column], myValues[2, column]);
        }

        /// <summary>
        /// Only M11 through M33 are copied. The fourth row and column, where XNA keeps translation,
        /// are dropped.
        /// </summary>
        public Matrix3(Matrix m)
        {
            myValues[0, 0] = m.M11; myValues[0, 1] = m.M12; myValues[0, 2] = m.M13;
            myValues[1, 0] = m.M21; myValues[1, 1] = m.M22; myValues[1, 2] = m.M23;
            myValues[2, 0] = m.M31; myValues[2, 1] = m.M32; myValues[2, 2] = m.M33;
        }

        /// <summary>
        /// Every entry stays zero, so the result is not an identity matrix.
        /// </summary>
        public Matrix3()
        {
        }
    }
}
