// Stands in for XNA 3.1's VertexBuffer.SizeInBytes and IndexBuffer.SizeInBytes, computed from
// MonoGame's element counts and sizes.
namespace Microsoft.Xna.Framework.Graphics
{
    public static class BufferSizeInBytesExtensions
    {
        extension(VertexBuffer buffer)
        {
            public int SizeInBytes
            {
                get { return buffer.VertexCount * buffer.VertexDeclaration.VertexStride; }
            }
        }

        extension(IndexBuffer buffer)
        {
            public int SizeInBytes
            {
                get { return buffer.IndexCount * (buffer.IndexElementSize == IndexElementSize.SixteenBits ? 2 : 4); }
            }
        }
    }
}
