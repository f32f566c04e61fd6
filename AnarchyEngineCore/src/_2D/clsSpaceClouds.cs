/*
 * Draws two tinted, translucent, randomly rotated cloud sprites, each scaled to cover the screen.
 * Every frame, each layer shifts against the camera's latest movement, scaled by that layer's
 * depth factor. Each offset is wrapped by a full viewport so it stays within half a screen of the
 * centre. Set GameScreen before Initialise, and set Camera before the first Update, because Update
 * reads the camera's Position and OldPosition. Draw then draws layer 0 first and layer 1 second.
 */
using System;

using AnarchyEngine;
using AnarchyEngine.Core;
using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.Camera;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Textures;
using AnarchyEngine.Core.Sprites;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AnarchyEngine.Core._2D
{
    /// <summary>
    /// Two background cloud layers, each large enough to cover the screen, that drift opposite to
    /// camera movement, the nearer one faster, wrapping before an edge can come into view.
    /// </summary>
    public class clsSpaceClouds : clsObjectComponent
    {
        /// <summary>
        /// These four arrays run in parallel and share the layer index i, so they must all have the
        /// same length.
        /// </summary>
        private string[] cloudTextures = { "Core\\Textures\\Effects\\clouds_a", "Core\\Textures\\Effects\\clouds_b" };
        /// <summary>
        /// The depth factor scales the camera's movement: a 100-pixel camera shift moves layer 0 by
        /// 5 pixels and layer 1 by 10.
        /// </summary>
        private float[] cloudDepths = { 0.05f, 0.1f };
        private clsSpriteStatic[] spClouds = new clsSpriteStatic[2];
        private Vector2[] cloudOffsets = new Vector2[2];
        private int viewPortW;
        private int viewPortH;

        protected clsCamera2D myCamera;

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

            // The viewport size is read only once here, so a later resize does not change the
            // centre or the wrap limits.
            viewPortW = GameScreen.Game.GraphicsDevice.Viewport.Width;
            viewPortH = GameScreen.Game.GraphicsDevice.Viewport.Height;

            for (int i = 0; i < spClouds.Length; i++)
            {
                clsTexture2D txCloud = new clsTexture2D();
                txCloud.GameScreen = GameScreen;
                txCloud.LoadContent(cloudTextures[i]);

                // Twice the screen's size, so an offset of up to half a screen leaves no gap.
                spClouds[i] = new clsSpriteStatic();
                spClouds[i].GameScreen = GameScreen;
                spClouds[i].Texture = txCloud;
                // The texture's smaller side is stretched over twice the screen's larger side. For
                // example, a 1280x720 viewport with a 512x512 texture gives 2*1280/512 = 5.
                spClouds[i].Scale = 2f * Math.Max(viewPortW, viewPortH) / Math.Min(txCloud.Resource.Width, txCloud.Resource.Height);
                // An alpha of 64 out of 255 keeps each layer about one-quarter opaque. The tint
                // and rotation are chosen again on every Initialise.
                spClouds[i].Color = new Color((byte)Helpers.Random.RandomInteger(10, 255), (byte)Helpers.Random.RandomInteger(10, 255), (byte)Helpers.Random.RandomInteger(10, 255), (byte)64);
                spClouds[i].Angle = Helpers.Random.RandomFloat() * 360f;
            }
        }

        public void Update(GameTime gameTime)
        {
            // Movement is the camera's last position change, as for the space dust.
            Vector2 distanceToMove = Vector2.Subtract(myCamera.Position, myCamera.OldPosition);

            for (int i = 0; i < spClouds.Length; i++)
            {
                // Subtracting the movement makes the clouds drift opposite to the camera.
                cloudOffsets[i] -= distanceToMove * cloudDepths[i];

                // Each wrap moves the offset by a full viewport width or height. For example, with
                // W=800 an offset of -401 becomes 399.
                if (cloudOffsets[i].X < -viewPortW / 2f)
                    cloudOffsets[i].X += viewPortW;
                if (cloudOffsets[i].X > viewPortW / 2f)
                    cloudOffsets[i].X -= viewPortW;
                if (cloudOffsets[i].Y < -viewPortH / 2f)
                    cloudOffsets[i].Y += viewPortH;
                if (cloudOffsets[i].Y > viewPortH / 2f)
                    cloudOffsets[i].Y -= viewPortH;

                // The sprite sits at the screen's middle, built from the stored viewport size,
                // plus the wrapped offset.
                spClouds[i].Position = new Vector2(viewPortW / 2f, viewPortH / 2f) + cloudOffsets[i];
            }
        }

        public void Draw(GameTime gameTime)
        {
            for (int i = 0; i < spClouds.Length; i++)
            {
                spClouds[i].Draw(gameTime);
            }
        }

        #region Constructor

        public clsSpaceClouds()
            : base()
        {

        }

        public clsSpaceClouds(clsObjectBaseManager objectManager, string objectID)
            : base(objectManager, objectID)
        {

        }

        #endregion
    }
}
