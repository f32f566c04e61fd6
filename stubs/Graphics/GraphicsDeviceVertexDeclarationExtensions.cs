// Stands in for XNA 3.1's GraphicsDevice.VertexDeclaration. MonoGame binds the declaration
// through the VertexBuffer (each buffer carries its own), so setting it here does nothing.
namespace Microsoft.Xna.Framework.Graphics
{
    public static class GraphicsDeviceVertexDeclarationExtensions
    {
        extension(GraphicsDevice device)
        {
            public VertexDeclaration VertexDeclaration
            {
                set { }
            }
        }
    }
}
