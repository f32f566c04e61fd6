// Stands in for XNA 3.1's GraphicsDevice.SetRenderTarget(int, RenderTarget2D) and
// RenderTarget2D.GetTexture(). In MonoGame a render target is itself a Texture2D, so GetTexture
// returns the target. Only render target slot 0 is supported.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public static class RenderTargetExtensions
    {
        extension(GraphicsDevice device)
        {
            public void SetRenderTarget(int renderTargetIndex, RenderTarget2D renderTarget)
            {
                if (renderTargetIndex != 0)
                    throw new NotSupportedException("Only render target slot 0 is supported.");
                device.SetRenderTarget(renderTarget);
            }
        }

        extension(RenderTarget2D renderTarget)
        {
            public Texture2D GetTexture()
            {
                return renderTarget;
            }
        }
    }
}
