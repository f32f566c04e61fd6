// Stands in for XNA 3.1's static VertexPositionNormalTexture.SizeInBytes (MonoGame: the stride
// of VertexPositionNormalTexture.VertexDeclaration). One class per vertex type: two static
// extension properties of the same name in one class would clash.
namespace Microsoft.Xna.Framework.Graphics
{
    public static class VertexPositionNormalTextureSizeInBytes
    {
        extension(VertexPositionNormalTexture)
        {
            public static int SizeInBytes
            {
                get { return VertexPositionNormalTexture.VertexDeclaration.VertexStride; }
            }
        }
    }
}
