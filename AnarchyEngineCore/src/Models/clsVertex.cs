using System;
using Microsoft.Xna.Framework;

namespace AnarchyEngine.Core.Models
{
    /// <summary>
    /// One source vertex of a mesh as an importer reads it; CreateModel copies it into the mesh's
    /// render-ready Vertices.
    /// </summary>
    [Serializable]
    public class clsVertex
    {
        #region Veriables

        public Vector3 myPosition = Vector3.Zero;
        public Vector2 myTexCoord = Vector2.Zero;
        public Vector3 myNormal = Vector3.Zero;
        /// <summary>
        /// Index of the bone the vertex follows; -1 leaves it unattached.
        /// </summary>
        public int myBoneIndex = -1;

        #endregion
    }
}
