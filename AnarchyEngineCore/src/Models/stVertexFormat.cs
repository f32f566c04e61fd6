/*
 * Defines an interleaved vertex of 15 floats with position, texture coordinate, normal, binormal,
 * tangent and a bone index, plus the matching element declaration.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

namespace AnarchyEngine.Core.Models
{
    [Serializable]
    public struct stVertexFormat
    {
        public Vector3 position;
        public Vector2 texturecoord;
        public Vector3 normal;
        public Vector3 binormal;
        public Vector3 tangent;
        public float boneIndex;

        /// <summary>
        /// The 15 floats are 3+2+3+3+3+1, or 60 bytes, and this value must stay in step with the
        /// offsets in VertexElements.
        /// </summary>
        public static int SizeInBytes { get { return sizeof(float) * 15; } }

        public stVertexFormat(
            Vector3 position,
            Vector2 texturecoord,
            Vector3 normal,
            Vector3 binormal,
            Vector3 tangent,
            float boneIndex)
        {
            this.position = position;
            this.texturecoord = texturecoord;
            this.normal = normal;
            this.binormal = binormal;
            this.tangent = tangent;
            this.boneIndex = boneIndex;
        }

        /// <summary>
        /// The offsets are 0, 12, 20, 32, 44 and 56 bytes, each being the running sum of the
        /// preceding field sizes in declaration order.
        /// </summary>
        public static readonly VertexElement[] VertexElements = new VertexElement[]
		{
			new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
            new VertexElement(sizeof(float) * 3, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0),
            new VertexElement(sizeof(float) * 5, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
            new VertexElement(sizeof(float) * 8, VertexElementFormat.Vector3, VertexElementUsage.Binormal, 0),
            new VertexElement(sizeof(float) * 11, VertexElementFormat.Vector3, VertexElementUsage.Tangent, 0),
            new VertexElement(sizeof(float) * 14, VertexElementFormat.Single, VertexElementUsage.TextureCoordinate, 1)
		};
    }
}
