// Stands in for XNA 3.1's VertexElement.Stream. MonoGame's VertexElement has no stream (each
// VertexBuffer carries its own declaration), so every element is in stream 0.
namespace Microsoft.Xna.Framework.Graphics
{
    public static class VertexElementStreamExtensions
    {
        extension(VertexElement element)
        {
            public short Stream
            {
                get { return 0; }
            }
        }
    }
}
