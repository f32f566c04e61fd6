// Stands in for XNA 3.1's Microsoft.Xna.Framework.Graphics.SpriteBlendMode, which XNA 4.0 and
// MonoGame replaced with BlendState objects. SpriteBatchBlendModeExtensions maps it onto them.
namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode
    {
        None,
        AlphaBlend,
        Additive,
    }
}
