/*
 * Shows an animated loading screen: a spinning logo over two counter-rotating cloud layers,
 * pulsing glow overlays and a random gameplay tip that changes at intervals. LoadContent fills the
 * tip list, picks the first tip, builds a scanline post-process chain on the render target, loads
 * six textures and places their sprites around the viewport centre. Update turns the sprites by
 * fixed steps and advances tipTimer to pick new tips. Draw composites everything into the render
 * target, derives a sine pulse from total game time for the glow and tip transparency, and then
 * applies the post-process chain. Update and Draw rely on fields that only LoadContent sets.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.PostProcess;
using AnarchyEngine.Core.Sprites;
using AnarchyEngine.Core.Textures;
using Random = AnarchyEngine.Core.Helpers.Random;

namespace Nebulon.GameScreens
{
    public class clsGameScreenLoading : clsGameScreen2D, iGameScreenLoading
    {
        #region " Private Variables "

        private clsPostProcessManager myPP;

        /// <summary>
        /// Filled once in LoadContent; gameTip holds the current tip with its "Tip: " prefix and is
        /// drawn every frame.
        /// </summary>
        private List<string> GameTips = new List<string>();
        private string gameTip = "";

        private clsTexture2D txLoadingLogo;
        private clsTexture2D txLoadingLogoGlow;
        private clsTexture2D txLoadingText;
        private clsTexture2D txLoadingTextGlow;
        private clsTexture2D txCloudsA;
        private clsTexture2D txCloudsB;

        private clsSpriteStatic spLoadingLogo;
        private clsSpriteStatic spLoadingLogoGlow;
        private clsSpriteStatic spLoadingText;
        private clsSpriteStatic spLoadingTextGlow;
        private clsSpriteStatic spCloudsA;
        private clsSpriteStatic spCloudsB;

        /// <summary>
        /// Rises by 0.0025 on each Update and resets at 1, so a new tip is picked every 400
        /// updates, about 6.7 seconds at 60 updates per second.
        /// </summary>
        private float tipTimer = 0;

        #endregion

        #region " iGameScreen Interface "

        public override Microsoft.Xna.Framework.Graphics.Texture2D OutPut
        {
            get { return myPP.OutPut.OutPut; }
        }

        #endregion

        #region " Constructors & Destructors "

        public clsGameScreenLoading(clsObjectBaseManager objectManager, string objectID)
            : base(objectManager, objectID)
        {
        }

        public clsGameScreenLoading()
            : base()
        {
        }
        #endregion

        #region " Public Class methods "

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Steps are fixed per Update call and not scaled by elapsed time, so spin speed
            // follows the update rate. The logo and its glow turn by the same amount and stay
            // aligned, while the two cloud layers turn in opposite directions.
            spLoadingLogo.Angle -= 0.1f;
            spLoadingLogoGlow.Angle -= 0.1f;
            spCloudsA.Angle += 0.025f;
            spCloudsB.Angle -= 0.025f;

            tipTimer += 0.0025f;

            if ( tipTimer >= 1f )
            {
                tipTimer = 0f;

                // The previous tip is not excluded, so the same tip can be picked twice in a row.
                gameTip = "Tip: " + GameTips[Random.RandomInteger(0, GameTips.Count - 1)];
            }
        }

        public override void Draw(GameTime gameTime)
        {
            myRenderTarget.Begin();

            objGame.GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.Black, 1.0f, 0);
            objGame.SpriteBatch.Begin(SpriteBlendMode.Additive);

            // Clouds are drawn first so the logo and text are added on top of them under additive
            // blending.
            spCloudsA.Draw(gameTime);
            spCloudsB.Draw(gameTime);

            spLoadingLogo.Draw(gameTime);
            spLoadingLogoGlow.Draw(gameTime);
            spLoadingText.Draw(gameTime);
            spLoadingTextGlow.Draw(gameTime);



            // Flicker glow
            double seconds = gameTime.TotalGameTime.TotalSeconds;
            // Maps the sine from -1..1 to 0..1: sin = -1 gives lerp 0 and sin = 1 gives lerp 1;
            // one full pulse takes 2π/3, about 2.1 seconds.
            float lerp = (float)Math.Sin(seconds * 3);
            lerp++;
            lerp *= 0.5f;

            // The logo glow alpha runs from 0.5 at lerp 0 down to 0.25 at lerp 1, while the text
            // glow below runs from 0 up to 0.5, so the two glows pulse in opposite phase. Both
            // glow sprites were already drawn above, so these colours show on the next frame.
            spLoadingLogoGlow.Color = new Color(1f, 1f, 1f, (1f - lerp * 0.5f) / 2);
            spLoadingTextGlow.Color = new Color(1f, 1f, 1f, (0 + lerp * 1f) / 2);

            Vector2 pos = spLoadingText.Position;
            // Centres the tip under the loading text by shifting left half its measured width; a
            // tip 400 pixels wide moves 200 to the left. It is also dropped by half the text
            // texture's height.
            pos.X -= objGame.SpriteFont.MeasureString(gameTip).X * 0.5f;
            pos.Y += txLoadingText.Resource.Height * 0.5f;

            // Tip alpha runs from 0.5 to 0.25, in step with the logo glow.
            objGame.SpriteBatch.DrawString(objGame.SpriteFont, gameTip, pos, new Color(1f, 1f, 1f, 0.5f - lerp * 0.25f));

            objGame.SpriteBatch.End();

            myRenderTarget.End();

            myPP.SetParameters(gameTime);
            myPP.Apply();
        }

        #endregion

        #region " Protected Class methods "

        protected override void LoadContent()
        {
            base.LoadContent();

            // List order does not matter, because tips are only ever chosen at random.
            GameTips.Add("Bi-oids drop red powerups. Collect these to upgrade your weapon!");
            GameTips.Add("Tri-oids drop pink powerups. Collect these to unlock / upgrade missiles!");
            GameTips.Add("After respawning, your ship will not glow for a few seconds.  You are invincible during this time!");
            GameTips.Add("Watch out for Tri-oids! These enemies will steal powerups!");
            GameTips.Add("Don't forget to use your bombs to get out of tight situations.");
            GameTips.Add("Quad-roids continously spawn swarmers. Take them down fast!");
            GameTips.Add("Your score multiplier is reset when you die.");
            GameTips.Add("If not destroyed quickly, Pentoids will open a wormhole.");
            GameTips.Add("Worms can only be destroyed by shooting their head.");
            GameTips.Add("Pay careful attention to your weapon power meter!");
            GameTips.Add("Visit us at: http://www.arcade-studio.example");
            GameTips.Add("You don't have to upgrade the weapons in order.  If you want the laser first, go for it.");
            GameTips.Add("Remember to keep an eye on your shields.");
            GameTips.Add("Nebulon continuously adapts to your skill level - this is represented by your rank.");

            // The first tip is shown immediately, with the "Tip: " prefix that Update adds.
            gameTip = "Tip: " + GameTips[Random.RandomInteger(0, GameTips.Count - 1)];

            myPP = new clsPostProcessManager();
            myPP.GameScreen = this;
            myPP.InPut = myRenderTarget;
            // The chain reads myRenderTarget, so Draw must finish drawing into it before calling
            // Apply.
            myPP.Add("SCANLINES", typeof(clsPostProcess_ScanLines), clsObjectBase.Defaults());


            txLoadingLogo = new clsTexture2D();
            txLoadingLogo.GameScreen = this;
            txLoadingLogo.LoadContent("Textures\\loading_logo");

            txLoadingLogoGlow = new clsTexture2D();
            txLoadingLogoGlow.GameScreen = this;
            txLoadingLogoGlow.LoadContent("Textures\\loading_logo_glow");

            txLoadingText = new clsTexture2D();
            txLoadingText.GameScreen = this;
            txLoadingText.LoadContent("Textures\\loading_text");

            txLoadingTextGlow = new clsTexture2D();
            txLoadingTextGlow.GameScreen = this;
            txLoadingTextGlow.LoadContent("Textures\\loading_text_glow");

            txCloudsA = new clsTexture2D();
            txCloudsA.GameScreen = this;
            txCloudsA.LoadContent("Core\\Textures\\Effects\\clouds_a");

            txCloudsB = new clsTexture2D();
            txCloudsB.GameScreen = this;
            txCloudsB.LoadContent("Core\\Textures\\Effects\\clouds_b");

            spLoadingLogo = new clsSpriteStatic();
            spLoadingLogo.GameScreen = this;
            spLoadingLogo.Texture = txLoadingLogo;
            spLoadingLogo.Color = new Color(1f, 1f, 1f, 0.1f);
            spLoadingLogo.X = objGame.GraphicsDevice.Viewport.Width / 2;
            spLoadingLogo.Y = objGame.GraphicsDevice.Viewport.Height / 2;
            spLoadingLogo.Scale = 1f;

            spLoadingLogoGlow = new clsSpriteStatic();
            spLoadingLogoGlow.GameScreen = this;
            spLoadingLogoGlow.Texture = txLoadingLogoGlow;
            spLoadingLogoGlow.X = objGame.GraphicsDevice.Viewport.Width / 2;
            spLoadingLogoGlow.Y = objGame.GraphicsDevice.Viewport.Height / 2;
            spLoadingLogoGlow.Scale = 1f;

            spLoadingText = new clsSpriteStatic();
            spLoadingText.GameScreen = this;
            spLoadingText.Texture = txLoadingText;
            spLoadingText.X = objGame.GraphicsDevice.Viewport.Width / 2;
            // Both text sprites sit one logo-glow texture height below the centre, which reads
            // Resource.Height, so that texture must already be loaded at this point.
            spLoadingText.Y = objGame.GraphicsDevice.Viewport.Height / 2 + (txLoadingLogoGlow.Resource.Height * 1f);

            spLoadingTextGlow = new clsSpriteStatic();
            spLoadingTextGlow.GameScreen = this;
            spLoadingTextGlow.Texture = txLoadingTextGlow;
            spLoadingTextGlow.X = objGame.GraphicsDevice.Viewport.Width / 2;
            spLoadingTextGlow.Y = objGame.GraphicsDevice.Viewport.Height / 2 + (txLoadingLogoGlow.Resource.Height * 1f); 

            spCloudsA = new clsSpriteStatic();
            spCloudsA.GameScreen = this;
            spCloudsA.Texture = txCloudsA;
            spCloudsA.X = objGame.GraphicsDevice.Viewport.Width / 2;
            spCloudsA.Y = objGame.GraphicsDevice.Viewport.Height / 2;
            spCloudsA.Scale = 3.5f;
            // Each cloud layer gets a random tint from RandomInteger(10, 255) per colour channel
            // and an alpha of 250. Its random starting angle keeps the two layers from lining up,
            // and the scale of 3.5 enlarges them well past their texture size.
            spCloudsA.Color = new Color((byte)Random.RandomInteger(10, 255), (byte)Random.RandomInteger(10, 255), (byte)Random.RandomInteger(10, 255), (byte)250);
            spCloudsA.Angle = Random.RandomFloat() * 360f;

            spCloudsB = new clsSpriteStatic();
            spCloudsB.GameScreen = this;
            spCloudsB.Texture = txCloudsB;
            spCloudsB.X = objGame.GraphicsDevice.Viewport.Width / 2;
            spCloudsB.Y = objGame.GraphicsDevice.Viewport.Height / 2;
            spCloudsB.Scale = 3.5f;
            spCloudsB.Color = new Color((byte)Random.RandomInteger(10, 255), (byte)Random.RandomInteger(10, 255), (byte)Random.RandomInteger(10, 255), (byte)250);
            spCloudsB.Angle = Random.RandomFloat() * 360f;

            // Set last, once every sprite and the tip text are ready for Update and Draw.
            myState = enGameScreenState.PRELOADSCREEN;
        }

        #endregion
    }
}
