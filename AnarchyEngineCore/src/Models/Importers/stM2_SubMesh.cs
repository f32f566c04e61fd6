using Microsoft.Xna.Framework;

namespace AnarchyEngine.Core.Models.Importers
{
    /// <summary>
    /// One submesh of an M2 view: its run of vertices and its run of the triangle list (counted
    /// in indices, three to a triangle).
    /// </summary>
    public struct stM2_SubMesh
    {
        public uint meshPartID;
        public ushort vertexStart;
        public ushort vertexCount;
        public ushort triangleStart;
        public ushort triangleCount;
        public ushort elementsBlockY;
        public ushort startIndexBlockY;
        public ushort maxBoneCount;
        public ushort unknownA;
        public Vector3 unknownB;
        public Vector4 unknownC;
    }
}
