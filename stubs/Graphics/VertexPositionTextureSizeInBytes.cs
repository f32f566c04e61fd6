// Stands in for XNA 3.1's static VertexPositionTexture.SizeInBytes (MonoGame: the stride of
// VertexPositionTexture.VertexDeclaration). One class per vertex type: two static extension
// properties of the same name in one class would clash.
namespace Microsoft.Xna.Framework.Graphics
{
    public static class VertexPositionTextureSizeInBytes
    {
        extension(VertexPositionTexture)
        {
            public static int SizeInBytes
            {
                get { return VertexPositionTexture.VertexDeclaration.VertexStride; }
            }
        }
    }
}
