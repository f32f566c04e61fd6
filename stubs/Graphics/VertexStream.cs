// Stands in for XNA 3.1's GraphicsDevice.Vertices[n].SetSource(buffer, offsetInBytes, stride).
// MonoGame takes the stride from the buffer's own VertexDeclaration; SetSource hands on to
// GraphicsDevice.SetVertexBuffer. Only stream 0 exists here.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public sealed class VertexStreamCollection
    {
        private readonly GraphicsDevice device;

        internal VertexStreamCollection(GraphicsDevice device)
        {
            this.device = device;
        }

        public VertexStream this[int index]
        {
            get
            {
                if (index != 0)
                    throw new NotSupportedException("Only vertex stream 0 is supported.");
                return new VertexStream(device);
            }
        }
    }

    public sealed class VertexStream
    {
        private readonly GraphicsDevice device;

        internal VertexStream(GraphicsDevice device)
        {
            this.device = device;
        }

        public void SetSource(VertexBuffer vertexBuffer, int offsetInBytes, int vertexStride)
        {
            device.SetVertexBuffer(vertexBuffer, vertexStride == 0 ? 0 : offsetInBytes / vertexStride);
        }
    }

    public static class GraphicsDeviceVerticesExtensions
    {
        extension(GraphicsDevice device)
        {
            public VertexStreamCollection Vertices
            {
                get { return new VertexStreamCollection(device); }
            }
        }
    }
}
