// Stands in for XNA 3.1's Texture2D.SetData<T>(level, rect, data, startIndex, elementCount,
// SetDataOptions). MonoGame's overload has no SetDataOptions; the options are dropped.
namespace Microsoft.Xna.Framework.Graphics
{
    public static class Texture2DSetDataExtensions
    {
        extension(Texture2D texture)
        {
            public void SetData<T>(int level, Rectangle? rect, T[] data, int startIndex, int elementCount, SetDataOptions options) where T : struct
            {
                texture.SetData(level, rect, data, startIndex, elementCount);
            }
        }
    }
}
