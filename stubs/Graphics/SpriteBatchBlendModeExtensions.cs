// Stands in for XNA 3.1's SpriteBatch.Begin(SpriteBlendMode). XNA 3.1's AlphaBlend was
// SourceAlpha/InverseSourceAlpha (non-premultiplied), so it maps to BlendState.NonPremultiplied,
// not to MonoGame's premultiplied BlendState.AlphaBlend.
namespace Microsoft.Xna.Framework.Graphics
{
    public static class SpriteBatchBlendModeExtensions
    {
        extension(SpriteBatch spriteBatch)
        {
            public void Begin(SpriteBlendMode blendMode)
            {
                BlendState blendState;
                switch (blendMode)
                {
                    case SpriteBlendMode.None: blendState = BlendState.Opaque; break;
                    case SpriteBlendMode.Additive: blendState = BlendState.Additive; break;
                    default: blendState = BlendState.NonPremultiplied; break;
                }
                spriteBatch.Begin(SpriteSortMode.Deferred, blendState);
            }
        }
    }
}
