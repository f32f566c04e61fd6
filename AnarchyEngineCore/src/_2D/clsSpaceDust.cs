/*
 * Draws a parallax field of 250 dust points in screen space. Initialise reads the viewport size,
 * loads the dust texture into one static sprite and scatters the points. Update shifts each point
 * against the camera's last movement, scaled by its depth, and wraps it around the screen. Draw
 * reuses that single sprite for every point, setting its alpha, scale and position from the point
 * before each draw. Camera must be assigned before Update, and Initialise must run before either
 * Update or Draw.
 */
using System;

using AnarchyEngine;
using AnarchyEngine.Core;
using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.Camera;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Textures;
using AnarchyEngine.Core.Sprites;
using AnarchyEngine.Core.Particles;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AnarchyEngine.Core._2D
{
    public class clsSpaceDust : clsObjectComponent, iSpaceDust
    {
        private struct stDust
        {
            public Vector2 position;
            public float depth;
            public Color color;
        }

        /// <summary>
        /// The array length fixes the dust count; every loop walks it to GetUpperBound(0).
        /// </summary>
        private stDust[] dustArray = new stDust[250];
        private int viewPortW;
        private int viewPortH;

        protected clsCamera2D myCamera;
        private clsTexture2D txDust;
        private clsSpriteStatic spDust;

        public clsCamera2D Camera
        {
            set
            {
                myCamera = value;
            }
        }

        public override void Initialise()
        {
            base.Initialise();

            viewPortW = GameScreen.Game.GraphicsDevice.Viewport.Width;
            viewPortH = GameScreen.Game.GraphicsDevice.Viewport.Height;

            txDust = new clsTexture2D();
            txDust.GameScreen = GameScreen;
            txDust.LoadContent("Core\\Textures\\Particles\\dust");

            spDust = new clsSpriteStatic();
            spDust.GameScreen = GameScreen;
            spDust.Texture = txDust;
            // This scale is only a starting value; RenderDust overwrites it for each point.
            spDust.Scale = 1f;
            
            CreateDust();
        }

        public void Update(GameTime gameTime)
        {
            UpdateDust(gameTime);          
        }

        public void Draw(GameTime gameTime)
        {
            RenderDust(gameTime);
        }

        #region AnarchyEngine Methods

        private void CreateDust()
        {
            for (int i = 0; i <= dustArray.GetUpperBound(0); i++)
            {
                // Bounds are inclusive, so a point can start exactly on the right or bottom edge.
                dustArray[i].position.X = Helpers.Random.RandomInteger(0, viewPortW);
                dustArray[i].position.Y = Helpers.Random.RandomInteger(0, viewPortH);
                // Depth starts in [0, 3). When the random draw exceeds 0.05, which happens about
                // 95% of the time, it is halved to [0, 1.5), so most dust moves slowly and only
                // about one in twenty can reach the full range.
                dustArray[i].depth = Helpers.Random.RandomFloat() * 3f;
                dustArray[i].color = Color.White;

                if (Helpers.Random.RandomFloat() > 0.05f)
                {
                    dustArray[i].depth /= 2f;
                }
                    
            }
        }

        private void UpdateDust(GameTime gameTime)
        {
            // The camera's movement, taken as its Position minus its OldPosition.
            Vector2 distanceToMove = Vector2.Subtract(myCamera.Position, myCamera.OldPosition);

            int i;
            for (i = 0; i <= dustArray.GetUpperBound(0); i++)
            {
                // Dust moves opposite to the camera, in proportion to its depth. A camera step of
                // +4 in X moves a point with depth 0.5 by -2.
                dustArray[i].position = Vector2.Subtract(dustArray[i].position, distanceToMove * dustArray[i].depth);
                // Each check adds or subtracts one viewport size, so X of -3 with a width of 800
                // becomes 797.
                if (dustArray[i].position.X < 0)
                    dustArray[i].position.X += viewPortW;
                if (dustArray[i].position.X > viewPortW)
                    dustArray[i].position.X -= viewPortW;
                if (dustArray[i].position.Y < 0)
                    dustArray[i].position.Y += viewPortH;
                if (dustArray[i].position.Y > viewPortH)
                    dustArray[i].position.Y -= viewPortH;
            }
        }

        private void RenderDust(GameTime gameTime)
        {
            int i;

            for (i = 0; i <= dustArray.GetUpperBound(0); i++)
            {
                // Alpha runs from 50 at depth 0 to 150 at depth 3, and depth 1.5 gives 100. That
                // range always fits in the byte.
                spDust.Color = new Color(dustArray[i].color.R, dustArray[i].color.G, dustArray[i].color.B, (byte)(dustArray[i].depth / 3f * 100f + 50f));
                // Scale runs from 0 up to 1, so deeper points are drawn both larger and more
                // opaque.
                spDust.Scale = dustArray[i].depth / 3f;
                spDust.Position = dustArray[i].position;
                spDust.Draw(gameTime);
            }
        }

        #endregion

        #region Constructor

        public clsSpaceDust()
            : base()
        {

        }

        public clsSpaceDust(clsObjectBaseManager objectManager, string objectID)
            : base(objectManager, objectID)
        {

        }

        #endregion

    }
}
