/*
 * Serializable triangle record whose vertex and normal indices are held as Vector3 components,
 * both starting at zero.
 */
using System;
using Microsoft.Xna.Framework;

namespace AnarchyEngine.Core.Models
{
    [Serializable]
    public class clsTriangle
    {
        #region Veriables

        public Vector3 myVertexIndices = Vector3.Zero;
        public Vector3 myNormalIndices = Vector3.Zero;

        #endregion
    }
}
