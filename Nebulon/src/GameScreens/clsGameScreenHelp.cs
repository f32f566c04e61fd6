/*
 * Shows a set of full-screen help pages that the player pages through with the shoulder buttons,
 * and returns to the title screen on Back, B or Escape. LoadContent builds a scanline post-process
 * chain that reads this screen's render target, loads three button-hint sprites and seven help
 * pages, then sets the state to PRELOADSCREEN. Update moves currentScreen on new shoulder presses
 * and wraps it at both ends. Draw renders the current page and the hints into the render target,
 * then runs the chain, whose result is what OutPut returns. Update and Draw both index spHelp, so
 * LoadContent must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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

namespace Nebulon.GameScreens
{
    public class clsGameScreenHelp : clsGameScreen2D, iGameScreenHelp
    {
        #region " Private Variables "

        /// <summary>
        /// Created in LoadContent; OutPut and Draw both go through it, so they cannot be used
        /// before LoadContent.
        /// </summary>
        private clsPostProcessManager myPP;

        /// <summary>
        /// Index into spHelp; the wrap logic in Update keeps it within 0..spHelp.Count-1.
        /// </summary>
        private int currentScreen = 0;

        /// <summary>
        /// Filled in step with spHelp by AddHelpScreen, so index i in both lists refers to the same
        /// page.
        /// </summary>
        private List<clsTexture2D> txHelp = new List<clsTexture2D>();
        
        private clsTexture2D txBumpL;
        private clsTexture2D txBumpR;
        private clsTexture2D txBack;
        
        private List<clsSpriteStatic> spHelp = new List<clsSpriteStatic>();
        
        private clsSpriteStatic spBumpL;
        private clsSpriteStatic spBumpR;
        private clsSpriteStatic spBack; 
        #endregion

        #region " iGameScreen Interface "

        public override Microsoft.Xna.Framework.Graphics.Texture2D OutPut
        {
            // Returns the last stage of the post-process chain, so callers get the page with
            // scanlines applied, not the raw render target.
            get { return myPP.OutPut.OutPut; }
        }

        #endregion

        #region " Constructors & Destructors "

        public clsGameScreenHelp(clsObjectBaseManager objectManager, string objectID)
            : base(objectManager, objectID)
        {
        }

        public clsGameScreenHelp()
            : base()
        {
        }
        #endregion

        #region " Public Class methods "

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // The page changes only when the button is down this frame and was up the previous
            // frame, so holding a bumper moves one page, not one page per frame.
            if (objGame.Controller.newGamePadState.Buttons.LeftShoulder == ButtonState.Pressed)
            {
                if (objGame.Controller.oldGamePadState.Buttons.LeftShoulder == ButtonState.Released)
                {
                    currentScreen--;
                    // Wraps backwards; with seven pages, pressing left on page 0 gives -1, which
                    // becomes 6.
                    if (currentScreen < 0) 
                        currentScreen = spHelp.Count-1;
                }
            }

            if (objGame.Controller.newGamePadState.Buttons.RightShoulder == ButtonState.Pressed)
            {
                if (objGame.Controller.oldGamePadState.Buttons.RightShoulder == ButtonState.Released)
                {
                    currentScreen++;
                    // Wraps forwards; with seven pages, pressing right on page 6 gives 7, which
                    // becomes 0.
                    if (currentScreen >= spHelp.Count)
                        currentScreen = 0;
                }
            }

            // Back and B are read from the current pad state alone, so they stay true while held.
            // The RUNNING check below makes only the first of those frames start the load, because
            // the state changes to PENDING_NEW_SCREEN straight after.
            if (
                objGame.Controller.newGamePadState.Buttons.Back == ButtonState.Pressed ||
                objGame.Controller.newGamePadState.Buttons.B == ButtonState.Pressed ||
                objGame.Controller.IsNewKeyPress(Keys.Escape)
                )
            {
                // If the game cannot load a screen yet, the press is ignored this frame and tested
                // again on the next.
                if ( myState == enGameScreenState.RUNNING && objGame.CanLoadScreen() )
                {
                    myState = enGameScreenState.PENDING_NEW_SCREEN;
                    objGame.LoadScreen("TITLE", typeof(clsGameScreenTitle), null);
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // Everything drawn until End goes into the render target, which myPP reads as its
            // input.
            myRenderTarget.Begin();

            
            objGame.GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.Black, 1.0f, 0);
            // Additive blending over the black clear adds each sprite's colour to what is beneath
            // it.
            objGame.SpriteBatch.Begin(SpriteBlendMode.Additive);


            // Only the sprite's texture is used here; the page is drawn stretched to the rectangle
            // below rather than through the sprite's own Draw.
            Texture2D tx =  spHelp[currentScreen].Texture.Resource;

            Rectangle dest;
            // Lowered by 10 pixels and 10 pixels shorter, so it stays inside the title-safe area.
            dest = new Rectangle(objGame.GraphicsDevice.Viewport.TitleSafeArea.Left,
                (objGame.GraphicsDevice.Viewport.TitleSafeArea.Top + 10),
                (objGame.GraphicsDevice.Viewport.TitleSafeArea.Width),
                (objGame.GraphicsDevice.Viewport.TitleSafeArea.Height - 10)
                );

            objGame.SpriteBatch.Draw(tx, dest, Color.White);


            // Drawn after the page so the half-transparent button hints are added on top of it.
            spBumpL.Draw(gameTime);
            spBumpR.Draw(gameTime);
            spBack.Draw(gameTime);

            objGame.SpriteBatch.End();
            

            // The render target must be closed before the chain runs, because the chain reads from
            // it.
            myRenderTarget.End();

            // Parameters are set before Apply so the effect uses this frame's time.
            myPP.SetParameters(gameTime);
            myPP.Apply();
        }

        #endregion

        #region " Protected Class methods "

        protected override void LoadContent()
        {
            base.LoadContent();

            
            myPP = new clsPostProcessManager();
            myPP.GameScreen = this;
            myPP.InPut = myRenderTarget;
            // Adds the one effect stage; its output becomes OutPut.
            myPP.Add("SCANLINES", typeof(clsPostProcess_ScanLines), clsObjectBase.Defaults());


            txBumpL = new clsTexture2D();
            txBumpL.GameScreen = this;
            // Each texture is loaded by content path and then initialised before a sprite uses it.
            txBumpL.LoadContent("Core\\Textures\\XNAButtons\\Small\\small_bumper_left");
            txBumpL.Initialise();

            spBumpL = new clsSpriteStatic();
            spBumpL.GameScreen = this;
            spBumpL.Texture = txBumpL;
            spBumpL.Scale = 1f;
            spBumpL.Color = new Color(1f, 1f, 1f, 0.5f);
            spBumpL.Initialise();
            // The left bumper hint sits at the top-left of the title-safe area; the right one uses
            // its top-right corner and the B hint the horizontal centre.
            spBumpL.Position = new Vector2(objGame.GraphicsDevice.Viewport.TitleSafeArea.Left, objGame.GraphicsDevice.Viewport.TitleSafeArea.Top);

            txBumpR = new clsTexture2D();
            txBumpR.GameScreen = this;
            txBumpR.LoadContent("Core\\Textures\\XNAButtons\\Small\\small_bumper_right");
            txBumpR.Initialise();

            spBumpR = new clsSpriteStatic();
            spBumpR.GameScreen = this;
            spBumpR.Texture = txBumpR;
            spBumpR.Scale = 1f;
            spBumpR.Color = new Color(1f, 1f, 1f, 0.5f);
            spBumpR.Initialise();
            spBumpR.Position = new Vector2(objGame.GraphicsDevice.Viewport.TitleSafeArea.Right, objGame.GraphicsDevice.Viewport.TitleSafeArea.Top);
            
            txBack = new clsTexture2D();
            txBack.GameScreen = this;
            txBack.LoadContent("Core\\Textures\\XNAButtons\\Small\\small_face_b");
            txBack.Initialise();

            spBack = new clsSpriteStatic();
            spBack.GameScreen = this;
            spBack.Texture = txBack;
            // The B hint is drawn at three quarters of its size, smaller than the bumper hints.
            spBack.Scale = 0.75f;
            spBack.Color = new Color(1f, 1f, 1f, 0.5f);
            spBack.Initialise();
            spBack.Position = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2f, objGame.GraphicsDevice.Viewport.TitleSafeArea.Top);


            // Call order sets page order: help_1 is index 0 and is shown first, since
            // currentScreen starts at 0.
            AddHelpScreen("Textures\\help_1");
            AddHelpScreen("Textures\\help_2");
            AddHelpScreen("Textures\\help_3");
            AddHelpScreen("Textures\\help_4");
            AddHelpScreen("Textures\\help_5");
            AddHelpScreen("Textures\\help_6");
            AddHelpScreen("Textures\\help_7");

            // Blocks the calling thread for half a second before the state changes to
            // PRELOADSCREEN.
            System.Threading.Thread.Sleep(500);
            myState = enGameScreenState.PRELOADSCREEN;
        }

        /// <summary>
        /// Appends one texture and one sprite that points at it, reading each back through Count -
        /// 1 so the pair always refers to the newest entries.
        /// </summary>
        private void AddHelpScreen(string tx)
        {
            txHelp.Add(new clsTexture2D());
            txHelp[txHelp.Count - 1].GameScreen = this;
            txHelp[txHelp.Count - 1].LoadContent(tx);
            txHelp[txHelp.Count - 1].Initialise();

            spHelp.Add(new clsSpriteStatic());
            spHelp[spHelp.Count - 1].GameScreen = this;
            spHelp[spHelp.Count - 1].Texture = txHelp[txHelp.Count - 1];
            spHelp[spHelp.Count - 1].Scale = 1f;
            spHelp[spHelp.Count - 1].Color = new Color(1f, 1f, 1f, 1f);
            spHelp[spHelp.Count - 1].Initialise();
            spHelp[spHelp.Count - 1].Position = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2f, objGame.GraphicsDevice.Viewport.Height / 2f);

        }
        #endregion
    }
}
