/*
 * Holds one keyframe for a bone: a time, an offset vector and a transform matrix.
 */
using System;
using Microsoft.Xna.Framework;

namespace AnarchyEngine.Core.Models
{
    [Serializable]
    public class clsBoneAnimFrame
    {
        public float myTime;
        public Vector3 myOffSet;
        public Matrix myMatrix;

        public clsBoneAnimFrame()
        {
        }
    }
}
