using Microsoft.Xna.Framework;

namespace AnarchyEngine.Core.Models.Importers
{
    /// <summary>
    /// One M2 vertex: position and normal with Y and Z swapped as clsM2 reads them, four bone
    /// weights and four bone indices.
    /// </summary>
    public struct stM2_Vertex
    {
        public Vector3 Position;
        public byte[] BoneWeights;
        public byte[] BoneIndices;
        public Vector3 Normal;
        public Vector2 TextureCoords;
    }
}
