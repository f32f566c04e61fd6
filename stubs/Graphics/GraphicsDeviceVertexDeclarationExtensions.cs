// Stands in for XNA 3.1's GraphicsDevice.VertexDeclaration. MonoGame binds the declaration
// through the VertexBuffer (each buffer carries its own), so this only records the value set.
using System.Runtime.CompilerServices;

namespace Microsoft.Xna.Framework.Graphics
{
    public static class GraphicsDeviceVertexDeclarationExtensions
    {
        private static readonly ConditionalWeakTable<GraphicsDevice, VertexDeclaration> recorded =
            new ConditionalWeakTable<GraphicsDevice, VertexDeclaration>();

        extension(GraphicsDevice device)
        {
            public VertexDeclaration VertexDeclaration
            {
                get
                {
                    VertexDeclaration value;
                    return recorded.TryGetValue(device, out value) ? value : null;
                }
                set
                {
                    if (value == null)
                        recorded.Remove(device);
                    else
                        recorded.AddOrUpdate(device, value);
                }
            }
        }
    }
}
