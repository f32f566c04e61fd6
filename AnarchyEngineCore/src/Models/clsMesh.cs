/*
 * Holds one mesh's geometry in two forms: the source vertices, normals and triangles, and the
 * flattened vertex and index lists built from them for GPU buffers, plus a bounding box for the
 * mesh.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using AnarchyEngine.Core.Collision;

namespace AnarchyEngine.Core.Models
{
    [Serializable]
    public class clsMesh
    {
        public string myName = "";
        public List<clsVertex> myVertices = new List<clsVertex>();
        public List<Vector3> myNormals = new List<Vector3>();
        public List<clsTriangle> myTriangles = new List<clsTriangle>();
        public List<stVertexFormat> Vertices = new List<stVertexFormat>();
        public List<short> Indices = new List<short>();
        public clsObjectOrientedBoundingBox myBoundingBox = new clsObjectOrientedBoundingBox();
    }
}
