/*
 * Fills a 128 by 128 texture with coloured Perlin noise once, in LoadContent, and on each Draw
 * copies that texture into the screen's own render target. LoadContent picks a random start point,
 * walks the noise field in steps of 0.0075 per pixel, and writes the pixels one at a time. It then
 * waits a second and only afterwards switches the screen state to FadeIn, so the texture is fully
 * written before the state changes.
 */
#region Using Directives

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.ObjectModel;
using Microsoft.Xna.Framework.Content;
using AnarchyEngine.Core.Helpers;
using System.Threading;

#endregion 

namespace AnarchyEngine.Core.GameScreen
{
    public class clsGameScreenNoise : clsGameScreen2D, iGameScreenNoise
    {
        public const int TEXTURESIZE = 128;
        Texture2D image;

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
        /// <summary>
        /// Renders the screen to a off screen render target.
        /// </summary>
        /// <param name="gameTime">GameTime object</param>
        public override void Draw(GameTime gameTime)
        {
            // Drawing happens between Begin and End of the render target, so the sprite lands in
            // that target's texture rather than on the back buffer.
            this.myRenderTarget.Begin();
            objGame.GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.Black, 1.0f, 0);
            objGame.SpriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            objGame.SpriteBatch.Draw(this.image, new Vector2(0.0f, 0.0f), Color.White);
            objGame.SpriteBatch.End();
            this.myRenderTarget.End();
        }
        protected override void LoadContent()
        {
            base.LoadContent();
            // One level, without mipmaps; SetData below writes it.
            this.image = new Texture2D(objGame.GraphicsDevice, TEXTURESIZE, TEXTURESIZE, false, SurfaceFormat.Color);
            PerlinNoise noise = new PerlinNoise();
            // The random start from Random.RandomInteger(0, 100) shifts which part of the noise
            // field the texture shows.
            int randomX = Random.RandomInteger(0, 100);
            int randomY = Random.RandomInteger(0, 100);
            float noiseX = randomX;
            float noiseY = randomY;
            float noiseSize = TEXTURESIZE;
            for (float x = 0; x < noiseSize; x++)
            {
                noiseX+=0.0075f;
                // noiseY resets for each column, so pixel (x, y) samples at (randomX +
                // 0.0075*(x+1), randomY + 0.0075*(y+1)), and the whole texture spans only 0.96
                // units of noise space.
                noiseY = randomY;
                for (float y = 0; y < noiseSize; y++)
                {
                    noiseY+= 0.0075f;
                    Rectangle rectSize = new Rectangle((int)x,(int)y,1,1);
                    Color[] data = new Color[1];
                    float noiseValue = noise.GetNoise(noiseX, noiseY);
                    // Red is half the noise value, green is the value itself and blue is its
                    // complement: for noiseValue 0.6 the pixel gets red 0.3, green 0.6 and blue
                    // 0.4.
                    data[0] = new Color(noiseValue/2,noiseValue,1-noiseValue);
                    this.image.SetData<Color>(0, rectSize, data, 0, 1, SetDataOptions.None);
                }
            }
            Thread.Sleep(1000);
            myState = enGameScreenState.FadeIn;
        }

        public clsGameScreenNoise(clsObjectBaseManager objectManager, string objectID) : base(objectManager, objectID) { }
        public clsGameScreenNoise() { }
    }
}
