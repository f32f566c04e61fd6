using System.Collections.Generic;

namespace AnarchyEngine.Core.Models.Importers
{
    /// <summary>
    /// One M2 view (level of detail): the counts and file offsets of its lists, then the lists
    /// read from them. Triangles index Indices, and Indices index the model's vertices.
    /// </summary>
    public struct stM2_LOD
    {
        public uint nIndexList;
        public uint ofsIndexList;
        public uint nTriangleList;
        public uint ofsTriangleList;
        public uint nVertexPropertyList;
        public uint ofsVertexPropertyList;
        public uint nSubMeshList;
        public uint ofsSubMeshList;
        public uint nTextureList;
        public uint ofsTextureList;
        public uint LODDistance;

        public uint[] Indices;
        public uint[] Triangles;
        public List<stM2_SubMesh> subMeshes;
    }
}
