// Stands in for XNA 3.1's VertexDeclaration.GetVertexStrideSize(int stream). A MonoGame
// declaration describes one stream and has a single VertexStride.
namespace Microsoft.Xna.Framework.Graphics
{
    public static class VertexDeclarationStrideExtensions
    {
        extension(VertexDeclaration declaration)
        {
            public int GetVertexStrideSize(int stream)
            {
                return declaration.VertexStride;
            }
        }
    }
}
