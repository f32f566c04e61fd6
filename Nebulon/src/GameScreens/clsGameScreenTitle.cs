/*
 * Runs the title screen. Each Update spins and scales the background sprites, steps a timed
 * credits cycle and moves a clamped menu cursor. On a selection it sets the screen to UnLoading
 * and asks the game to load the play, help, high-score or start screen. Draw renders the clouds,
 * logos, menu and current credit into this screen's render target with additive blending, then
 * runs a scanline post-process whose result OutPut returns. LoadContent must run before either
 * method, since it builds the post-process chain, textures, sprites, font and credit list they
 * read. Update advances creditCounter and currentCredit, and Draw turns them into fade colours.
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
using AnarchyEngine.Core.Textures;
using AnarchyEngine.Core.Sprites;
using AnarchyEngine.Core.Particles;
using AnarchyEngine.Core.PostProcess;
using Core=AnarchyEngine.Core;

namespace Nebulon.GameScreens
{

    /// <summary>
    /// This is a game component that implements IUpdateable.
    /// </summary>



    public class clsGameScreenTitle : Core.GameScreen.clsGameScreen2D,iGameScreenTitle
    {
        /// <summary>
        /// Update ties actions to these indices: 0 starts play, 1 opens high scores, 2 opens help
        /// and 3 loads the START screen. Reordering the array without changing those checks swaps
        /// the actions.
        /// </summary>
        String[] MenuItems = new string[] {"START GAME", "HIGH SCORES", "HELP", "QUIT GAME" };
        /// <summary>
        /// Index into MenuItems, kept within 0..3 by Update's clamped up and down moves, which
        /// never wrap around.
        /// </summary>
        int currentMenuItem = 0;
        /// <summary>
        /// Filled once in LoadContent. Draw indexes it with currentCredit without a bounds check,
        /// so it must not be empty when Draw runs.
        /// </summary>
        List<stGameCredit> gameCredits = new List<stGameCredit>();

        /// <summary>
        /// Takes myRenderTarget as input and applies the scanline pass; OutPut returns its final
        /// texture.
        /// </summary>
        Core.PostProcess.clsPostProcessManager myPP;
        
        #region textures
        Core.Textures.clsTexture2D txLoadingLogo;
        Core.Textures.clsTexture2D txLoadingLogoGlow;
        Core.Textures.clsTexture2D txTitleLogo;
        Core.Textures.clsTexture2D txTitleLogoGlow;
        Core.Textures.clsTexture2D txCloudsA;
        Core.Textures.clsTexture2D txCloudsB;
        Core.Textures.clsTexture2D txStart2Play;
        Core.Textures.clsTexture2D txStart2PlayGlow;
        Core.Textures.clsTexture2D txBuy;

        Core.Sprites.clsSpriteStatic spBuy;
        #endregion

        #region sprites
        Core.Sprites.clsSpriteStatic spLoadingLogo;
        Core.Sprites.clsSpriteStatic spLoadingLogoGlow;
        Core.Sprites.clsSpriteStatic spTitleLogo;
        Core.Sprites.clsSpriteStatic spTitleLogoGlow;
        Core.Sprites.clsSpriteStatic spStart2Play;
        Core.Sprites.clsSpriteStatic spStart2PlayGlow;
        Core.Sprites.clsSpriteStatic spCloudsA;
        Core.Sprites.clsSpriteStatic spCloudsB;
        #endregion
        Core.Textures.clsTexture2D txDOG;
        Core.Sprites.clsSpriteStatic spDOG;

        SpriteFont sfCreditFont;

        /// <summary>
        /// Progress through the current credit, advanced by 0.01 per Update call whatever the
        /// elapsed time. Past 4.0, after about 400 calls, it resets and the next credit shows.
        /// </summary>
        float creditCounter = 0.0f;
        /// <summary>
        /// Set in Draw from creditCounter. While the counter is between 1 and 2 neither fade branch
        /// runs, so these keep their last values and the credit holds steady.
        /// </summary>
        Color creditColor = Color.White;
        Color contributorColor = Color.White;
        int currentCredit = 0;

        Song sng_Music;

        public clsGameScreenTitle(Core.ObjectModel.clsObjectBaseManager objectManager, String objectID) : base(objectManager, objectID) { }
        public clsGameScreenTitle()
        { }

        /// <summary>
        /// Valid only after LoadContent has created myPP. It returns the post-processed frame, not
        /// the raw render target Draw fills.
        /// </summary>
        public override Texture2D OutPut
        {
            get
            {
                return myPP.OutPut.OutPut;
            }
        }

        /// <summary>
        /// Set while the Guide overlay is open, so Update can reload high scores on the first frame
        /// after it closes.
        /// </summary>
        bool bGuideWasVisible = false;
        

        /// <summary>
        /// Allows the game component to update itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Update(GameTime gameTime)
        {


            base.Update(gameTime);

            // Handles loading high scores if the Guide UI has been shown
            if (Guide.IsVisible)
            {
                // Once we go into the Guide, record our status
                bGuideWasVisible = true;
            }
            else if (bGuideWasVisible)
            {
                // Once we come back, load the scores.
                
                bGuideWasVisible = false;
                // Runs once per close of the Guide, because the flag is cleared just before.
                HighScoreManager.LoadHighScore(objGame);
            }

            // Zeroes rumble for this controller's player on every frame, so any vibration still
            // running when this screen starts is stopped.
            GamePad.SetVibration(objGame.Controller.playerIndex, 0f, 0f);

            #region sprite updating
            // Both loading-logo layers turn by the same step, so the glow stays lined up with its
            // logo.
            spLoadingLogo.Angle -= 0.1f;
            spLoadingLogoGlow.Angle -= 0.1f;
                        
            spCloudsA.Angle += 0.025f;
            spCloudsB.Angle -= 0.025f;

            // Replaces the 2.5 scale set in LoadContent on every frame. Cloud B passes a time one
            // second later, so its modulation runs out of step with cloud A.
            spCloudsA.Scale = 3.5f + Core.Helpers.Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds,0.25f);
            spCloudsB.Scale = 3.5f + Core.Helpers.Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds+1.0f, 0.25f);
            #endregion
                        
            creditCounter += 0.01f;

            if (creditCounter > 4.0f)
            {
                //End of current credit.
                creditCounter = 0.0f;
                currentCredit++;
                // Wraps back to the first credit after the last, so the credits loop for as long
                // as the screen is shown.
                if (currentCredit >= this.gameCredits.Count)
                    currentCredit = 0;
            }

            // Clamped moves: at item 3 MenuDown leaves it at 3, and at item 0 MenuUp leaves it at
            // 0. If both fire in one frame, the down step is applied first and the up step undoes
            // it.
            if (objGame.Controller.MenuDown)
                currentMenuItem = (currentMenuItem == MenuItems.GetUpperBound(0)? currentMenuItem: currentMenuItem+1);
            if (objGame.Controller.MenuUp)
                currentMenuItem = (currentMenuItem == 0 ? 0 : currentMenuItem - 1);

            

            // Every menu action also needs CanLoadScreen and a hidden Guide, so a selection made
            // during a load or while the overlay is open is ignored.
            if ((objGame.Controller.MenuSelect)  && (currentMenuItem == 0) && (objGame.CanLoadScreen()) && !Guide.IsVisible)
            {
                clsNebulon objNebulon = (clsNebulon)this.Game;

                // Chooses the play screen class from the control scheme. For any other scheme
                // nothing loads, but the method still returns and skips the rest of this frame's
                // input.
                switch (objNebulon.ControlScheme)
                {
                    case clsNebulon.enControlScheme.Trigger:
                        // Leaving Active also makes the Back check below false, since that check
                        // requires the Active state.
                        this.myState = Core.GameScreen.enGameScreenState.UnLoading;
                        objGame.LoadScreen("PLAY", typeof(clsGameScreenPlay_Classic));
                        break;
                    case clsNebulon.enControlScheme.DualStick:
                        this.myState = Core.GameScreen.enGameScreenState.UnLoading;
                        objGame.LoadScreen("PLAY", typeof(clsGameScreenPlay_DualStick));
                        break;
                }
                return;
            }
            if ((objGame.Controller.MenuSelect)  && (currentMenuItem == 2) && (objGame.CanLoadScreen()) && !Guide.IsVisible)
            {
                this.myState = Core.GameScreen.enGameScreenState.UnLoading;
                objGame.LoadScreen("HELP", typeof(clsGameScreenHelp));
            }
            else if ((objGame.Controller.MenuSelect)  && (currentMenuItem == 1) && (objGame.CanLoadScreen()) && !Guide.IsVisible)
            {
                this.myState = Core.GameScreen.enGameScreenState.UnLoading;
                objGame.LoadScreen("HISCORES", typeof(clsGameScreenHighScores));
            }
            else
            {
                #region buyfullversion
                // Trial-only purchase path, reached only on frames where no high-score or help
                // load was started.
                if (Guide.IsTrialMode)
                {

                    // Edge test: X must be down now and up in the previous pad state, so holding X
                    // opens the marketplace once rather than on every frame.
                    if (objGame.Controller.newGamePadState.Buttons.X == ButtonState.Pressed && objGame.Controller.oldGamePadState.Buttons.X != ButtonState.Pressed && !Guide.IsVisible)
                    {

                        bool HasPermissions = false;
                        // Purchase is offered only if a signed-in gamer on this controller's
                        // player index has the purchase privilege. With no signed-in gamers the
                        // flag stays false and the message box is shown instead.
                        for (int i = 0; i < Gamer.SignedInGamers.Count; i++)
                        {
                            if (Gamer.SignedInGamers[i].PlayerIndex == objGame.Controller.PlayerIndex)
                                if (Gamer.SignedInGamers[i].Privileges.AllowPurchaseContent)
                                    HasPermissions = true;
                        }


                        if (HasPermissions)
                            Guide.ShowMarketplace(objGame.Controller.playerIndex);
                        else
                            Guide.BeginShowMessageBox(objGame.Controller.playerIndex, "Attention", "You must be signed in to LIVE to use this feature.", new string[] { "OK" }, 0, MessageBoxIcon.Alert, null, null);

                    }
                }
                #endregion buyfullversion

                // Quits through item 3 or Back. Back is read as a held level, not an edge, but the
                // Active check stops it repeating once the state becomes UnLoading.
                if ((objGame.Controller.MenuSelect && currentMenuItem == 3) || (objGame.Controller.newGamePadState.Buttons.Back == ButtonState.Pressed && this.myState == enGameScreenState.Active))
                {
                    if ((objGame.CanLoadScreen()) && !Guide.IsVisible)
                    {
                        this.myState = Core.GameScreen.enGameScreenState.UnLoading;
                        objGame.LoadScreen("START", typeof(clsGameScreenStart));
                    }
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {

            // Everything drawn until myRenderTarget.End goes into the render target rather than
            // the back buffer; the post-process reads it afterwards.
            myRenderTarget.Begin();
            objGame.GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.Black, 1.0f, 0);
            // Additive blending adds each sprite's colour to what is already there, so black
            // texels leave the image unchanged and overlapping cloud, logo and glow layers
            // brighten.
            objGame.SpriteBatch.Begin(SpriteBlendMode.Additive);
            spCloudsA.Draw(gameTime);
            spCloudsB.Draw(gameTime);


            spLoadingLogo.Draw(gameTime);
            spLoadingLogoGlow.Draw(gameTime);

            spTitleLogo.Draw(gameTime);
            spTitleLogoGlow.Draw(gameTime);

            if (Guide.IsTrialMode)
                spBuy.Draw(gameTime);

            double pulsePhase = gameTime.TotalGameTime.TotalSeconds;
            // pulseRate becomes (sin(4t) + 1) / 2, a value from 0 to 1 with a period of about 1.57
            // s; at t = 0 it is 0.5.
            float pulseRate = (float)Math.Sin(pulsePhase * 4f);
            pulseRate++;
            pulseRate *= 0.5f;

            // Loading-glow alpha falls from 0.5 to 0.25 as pulseRate rises, the opposite of the
            // title glow, which goes from 0 to 0.5. The glows were already drawn above, so these
            // colours show on the next frame.
            spLoadingLogoGlow.Color = new Color(1f, 1f, 1f, (1f - pulseRate*0.5f)/2f);
            spTitleLogoGlow.Color = new Color(1f, 1f, 1f, (0f + pulseRate * 1f) / 2f);

            spStart2PlayGlow.Color = new Color(1f, 1f, 1f, (0f + pulseRate * 1f) / 2f);
            
            for (int i = 0; i <= MenuItems.GetUpperBound(0); i++)
            {
                // Each item is centred by subtracting half its measured width and stacked 25
                // pixels apart from Height/3 + 100. On a 720-pixel-high viewport the items sit at
                // y = 340, 365, 390 and 415.
                Vector2 txtPos = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2f, objGame.GraphicsDevice.Viewport.Height / 3f + 100);

                String buffer = MenuItems[i];
                // The brackets are added before measuring, so the selected item stays centred with
                // them included.
                if (currentMenuItem == i)
                    buffer = "< " + MenuItems[i] + " >";

                txtPos.X -= sfCreditFont.MeasureString(buffer).X * 0.5f;
                txtPos.Y += (i * 25);

                Color c = Color.Gray;

                // Only the selected item pulses, using the title glow's alpha; the others stay
                // plain gray.
                if (currentMenuItem == i)
                    c = new Color(1f, 1f, 1f, (0f + pulseRate * 1f) / 2f);

                this.objGame.SpriteBatch.DrawString(sfCreditFont, buffer, txtPos, c);
            }

            // The title line goes at Height * 5/6 - 50. For a height of 720 that is 600 - 50 =
            // 550.
            Vector2 creditPos = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2f, objGame.GraphicsDevice.Viewport.Height);
            creditPos.X -= sfCreditFont.MeasureString(gameCredits[currentCredit].title).X * 0.5f;
            creditPos.Y /= 6;
            creditPos.Y *= 5;
            creditPos.Y -= 50;

            
            // Fade-in: at a counter of 0.5 the title alpha is 0.5/3 ≈ 0.17 and the contributor
            // alpha is 0.5, so the names come in faster than the title.
            if (creditCounter < 1.0f)
            {
                creditColor = new Color(1f, 1f, 1f, creditCounter / 3.0f);
                contributorColor = new Color(1f, 1f, 1f, creditCounter / 1.0f);
            }

            // Fade-out, mirroring the fade-in: at 2.5 the title alpha is 0.5/3 ≈ 0.17 and the
            // contributor alpha is 0.5.
            if (creditCounter > 2.0f && creditCounter < 4.0f)
            {
                creditColor = new Color(1f, 1f, 1f, (3.0f - creditCounter) / 3.0f);
                contributorColor = new Color(1f, 1f, 1f, (3.0f - creditCounter) / 1.0f);
            }



            this.objGame.SpriteBatch.DrawString(sfCreditFont, gameCredits[currentCredit].title, creditPos, creditColor);

            // The first credit shows the spDOG image centred 60 pixels below its title, fading
            // with contributorColor.
            if (currentCredit == 0)
            {
                creditPos = new Vector2(objGame.GraphicsDevice.Viewport.Width/2f, creditPos.Y+60);
                spDOG.Position = creditPos;
                spDOG.Color = contributorColor;
                spDOG.Draw(gameTime);
            }
            

            // Each name is re-centred by its own width and placed 15 pixels per row below the
            // title. With a 720 height the first name is at 565 and the second at 580.
            for (int i = 0; i <= gameCredits[currentCredit].contributors.GetUpperBound(0); i++)
            {
                creditPos = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2f, objGame.GraphicsDevice.Viewport.Height);
                creditPos.Y /= 6;
                creditPos.Y *= 5;
                creditPos.Y -= 50;

                creditPos.X -= sfCreditFont.MeasureString(gameCredits[currentCredit].contributors[i]).X * 0.5f;
                creditPos.Y += 15*(i+1);

                objGame.SpriteBatch.DrawString(sfCreditFont, gameCredits[currentCredit].contributors[i], creditPos, contributorColor);

            }
                



            
            objGame.SpriteBatch.End();
            
            myRenderTarget.End();

            // The post-process runs after the render target is closed, so the scanline pass reads
            // the finished frame. SetParameters gets the current time before Apply.
            myPP.SetParameters(gameTime);
            myPP.Apply();

      

        }

        protected override void LoadContent()
        {
            base.LoadContent();

            // The chain takes myRenderTarget as its input, which ties it to whatever Draw renders
            // each frame.
            myPP = new clsPostProcessManager();
            myPP.GameScreen = this;
            myPP.InPut = this.myRenderTarget;
            myPP.Add("SCANLINES", typeof(Core.PostProcess.clsPostProcess_ScanLines), clsObjectBase.Defaults());

            //claim texture memory
            this.txBuy = new clsTexture2D();
            this.txBuy.GameScreen = this;
            this.txBuy.LoadContent(@"Textures\buynow");

            this.spBuy = new clsSpriteStatic();
            this.spBuy.GameScreen = this;
            this.spBuy.Camera = null;
            this.spBuy.Texture = this.txBuy;
            this.spBuy.Scale = 0.75f;
            // The buy prompt is drawn at half alpha and only in trial mode.
            this.spBuy.Color = new Color(1f, 1f, 1f, 0.5f);
            this.spBuy.Initialise();


            this.txLoadingLogo = new clsTexture2D();
            this.txLoadingLogo.GameScreen = this;
            this.txLoadingLogo.LoadContent(@"Textures\loading_logo");

            this.txLoadingLogoGlow = new clsTexture2D();
            this.txLoadingLogoGlow.GameScreen = this;
            this.txLoadingLogoGlow.LoadContent(@"Textures\loading_logo_glow");
                        
            this.txTitleLogo = new clsTexture2D();
            this.txTitleLogo.GameScreen = this;
            this.txTitleLogo.LoadContent(@"Textures\title_logo");

            this.txTitleLogoGlow = new clsTexture2D();
            this.txTitleLogoGlow.GameScreen = this;
            this.txTitleLogoGlow.LoadContent(@"Textures\title_logo_glow");

            this.txStart2Play = new clsTexture2D();
            this.txStart2Play.GameScreen = this;
            this.txStart2Play.LoadContent(@"Textures\start2play");

            this.txStart2PlayGlow = new clsTexture2D();
            this.txStart2PlayGlow.GameScreen = this;
            this.txStart2PlayGlow.LoadContent(@"Textures\start2play_glow");
      
            this.txCloudsA = new clsTexture2D();
            this.txCloudsA.GameScreen = this;
            this.txCloudsA.LoadContent(@"Core\Textures\Effects\clouds_a");

            this.txCloudsB = new clsTexture2D();
            this.txCloudsB.GameScreen = this;
            this.txCloudsB.LoadContent(@"Core\Textures\Effects\clouds_b");

            this.txDOG = new clsTexture2D();
            this.txDOG.GameScreen = this;
            this.txDOG.LoadContent(@"Textures\soltaria");

            // No position is set here because Draw sets spDOG's position and colour every frame
            // before drawing it.
            this.spDOG = new clsSpriteStatic();
            this.spDOG.GameScreen = this;
            this.spDOG.Texture = this.txDOG;
            this.spDOG.Scale = 0.75f;


            this.spLoadingLogo = new clsSpriteStatic();
            this.spLoadingLogo.GameScreen = this;
            this.spLoadingLogo.Texture = this.txLoadingLogo;
            this.spLoadingLogo.Color = new Color(1f, 1f, 1f, 0.1f);
            // Both loading logos sit at the horizontal centre, a third of the way down, the same
            // point as the title logos. They are drawn before the title logos at scale 5.
            this.spLoadingLogo.X = (float)(objGame.GraphicsDevice.Viewport.Width/2);
            this.spLoadingLogo.Y = (float)(objGame.GraphicsDevice.Viewport.Height/3);
            this.spLoadingLogo.Scale = 5.0f;

            this.spLoadingLogoGlow = new clsSpriteStatic();
            this.spLoadingLogoGlow.GameScreen = this;
            this.spLoadingLogoGlow.Texture = this.txLoadingLogoGlow;
            this.spLoadingLogoGlow.X = (float)(objGame.GraphicsDevice.Viewport.Width / 2);
            this.spLoadingLogoGlow.Y = (float)(objGame.GraphicsDevice.Viewport.Height / 3);
            this.spLoadingLogoGlow.Scale = 5.0f;

            this.spTitleLogo = new clsSpriteStatic();
            this.spTitleLogo.GameScreen = this;
            this.spTitleLogo.Texture = this.txTitleLogo;
            this.spTitleLogo.X = (float)(objGame.GraphicsDevice.Viewport.Width / 2);
            this.spTitleLogo.Y = (float)(objGame.GraphicsDevice.Viewport.Height / 3);

            this.spTitleLogoGlow = new clsSpriteStatic();
            this.spTitleLogoGlow.GameScreen = this;
            this.spTitleLogoGlow.Texture = this.txTitleLogoGlow;
            this.spTitleLogoGlow.X = (float)(objGame.GraphicsDevice.Viewport.Width / 2);
            this.spTitleLogoGlow.Y = (float)(objGame.GraphicsDevice.Viewport.Height / 3);

            this.spBuy.X = (float)(objGame.GraphicsDevice.Viewport.Width / 2);
            // The buy prompt is placed relative to the title text, so it must be positioned after
            // spTitleLogo is set up.
            this.spBuy.Y = this.spTitleLogo.Y + 50;

            this.spStart2Play = new clsSpriteStatic();
            this.spStart2Play.GameScreen = this;
            this.spStart2Play.Texture = this.txStart2Play;
            this.spStart2Play.X = (float)(objGame.GraphicsDevice.Viewport.Width / 2);
            this.spStart2Play.Y = (float)(objGame.GraphicsDevice.Viewport.Height / 3) +170;
            this.spStart2Play.Scale = 0.5f;
            this.spStart2Play.Color = new Color(1f, 1f, 1f, 0.5f);

            this.spStart2PlayGlow = new clsSpriteStatic();
            this.spStart2PlayGlow.GameScreen = this;
            this.spStart2PlayGlow.Texture = this.txStart2PlayGlow;
            this.spStart2PlayGlow.X = (float)(objGame.GraphicsDevice.Viewport.Width / 2);
            this.spStart2PlayGlow.Y = (float)(objGame.GraphicsDevice.Viewport.Height / 3) + 170;
            this.spStart2PlayGlow.Scale = 0.5f;


            this.spCloudsA = new clsSpriteStatic();
            this.spCloudsA.GameScreen = this;
            this.spCloudsA.Texture = this.txCloudsA;
            this.spCloudsA.X = (float)(objGame.GraphicsDevice.Viewport.Width / 2);
            this.spCloudsA.Y = (float)(objGame.GraphicsDevice.Viewport.Height / 2);
            this.spCloudsA.Scale = 2.5f;
            // Each cloud layer gets its own random tint, with channels starting from 10 and a
            // fixed alpha of 250. A random starting angle keeps the two layers from lining up.
            this.spCloudsA.Color = new Color((byte)Core.Helpers.Random.RandomInteger(10, 255), (byte)Core.Helpers.Random.RandomInteger(10, 255), (byte)Core.Helpers.Random.RandomInteger(10, 255), (byte)250);
            this.spCloudsA.Angle = Core.Helpers.Random.RandomFloat() * 360f;

            this.spCloudsB = new clsSpriteStatic();
            this.spCloudsB.GameScreen = this;
            this.spCloudsB.Texture = this.txCloudsB;
            this.spCloudsB.X = (float)(objGame.GraphicsDevice.Viewport.Width / 2);
            this.spCloudsB.Y = (float)(objGame.GraphicsDevice.Viewport.Height / 2);
            this.spCloudsB.Scale = 2.5f;
            this.spCloudsB.Color = new Color((byte)Core.Helpers.Random.RandomInteger(10, 255), (byte)Core.Helpers.Random.RandomInteger(10, 255), (byte)Core.Helpers.Random.RandomInteger(10, 255), (byte)250);
            this.spCloudsB.Angle = Core.Helpers.Random.RandomFloat() * 360f;

            

            // The track name ends in the number RandomInteger(1,3) returns, so one of several
            // tracks may start each time the screen loads.
            this.sng_Music = this.objGame.Content.Load<Song>("Audio\\Music\\T" + Core.Helpers.Random.RandomInteger(1,3).ToString());
            MediaPlayer.Play(this.sng_Music);

            this.sfCreditFont = objGame.Content.Load<SpriteFont>(@"Fonts\RankFont");
            // List order is display order. The first entry has no real name, and Draw shows spDOG
            // beneath it instead.
            this.gameCredits.Add(new stGameCredit("DESIGNED AND DEVELOPED BY", new String[] {"" }));
            HighScoreManager.LoadHighScore(objGame);
            this.gameCredits.Add(new stGameCredit("LEAD DESIGN / PROGRAMMING", new String[] { "PETER LANGLEY" }));
            this.gameCredits.Add(new stGameCredit("ASSISTANT DESIGN / PROGRAMMING", new String[] { "MARTIN FROST" }));
            this.gameCredits.Add(new stGameCredit("MUSIC", new String[] { "OLIVER HAYES" }));
            this.gameCredits.Add(new stGameCredit("GRAPHICS AND SFX", new String[] { "PETER LANGLEY", "MARTIN FROST" }));
            this.gameCredits.Add(new stGameCredit("VOCAL TALENT", new String[] { "CEPSTRAL CALLIE" }));
            this.gameCredits.Add(new stGameCredit("XBOX 360 ENGINE PORT", new String[] { "PETER LANGLEY", "MARTIN FROST" }));
            this.gameCredits.Add(new stGameCredit("CORE PLAYTESTERS (DOG)", new String[] { "MARTIN FROST", "ADAM PRICE", "NEIL WARD", "TOM FLETCHER" }));
            this.gameCredits.Add(new stGameCredit("ASSISTANT PLAYTESTERS (ANT)", new String[] { "LUKE BARNES", "PAUL REEVES", "MARK DOYLE", "SAM ELLIS" }));
            this.gameCredits.Add(new stGameCredit("ASSISTANT PLAYTESTERS (THE CREW)", new String[] { "IAN NASH", "DEAN PARKER", "ROSS WEBB", "KARL HUNT", "ERIC STONE" }));
            this.gameCredits.Add(new stGameCredit("DEVELOPED USING", new String[] {"MICROSOFT XNA GAME STUDIO 3.0" }));

            // Blocks for half a second before the screen reports itself loaded.
            System.Threading.Thread.Sleep(500);
            // Set last, after every sprite, font, song and credit exists, so nothing reads a
            // half-built screen once it is Loaded.
            myState = enGameScreenState.Loaded;
      
        }


    }
}
