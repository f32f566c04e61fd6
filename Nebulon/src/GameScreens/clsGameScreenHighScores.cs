/*
 * Shows a high-score screen that cycles through four tables: local and online scores, each for
 * trigger and dual-stick controls. Each table fades in and out over two counter-rotating cloud
 * sprites. LoadContent builds the scanline post-process chain and the clouds, then marks the
 * screen as Entering. Update reloads scores from the high score component, keeps only entries
 * whose Message carries the current mode tag, and places them in tempScores with hOffSet as the
 * left edge. Draw renders tempScores into myRenderTarget and then runs the post-process. Back, B
 * or Escape returns to the title screen.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

using AnarchyEngine;
using AnarchyEngine.Core;
using AnarchyEngine.Core.Game;
using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.HighScores;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.PostProcess;
using AnarchyEngine.Core.Textures;
using AnarchyEngine.Core.Sprites;

using Random = AnarchyEngine.Core.Helpers.Random;

namespace Nebulon.GameScreens
{
    public class clsGameScreenHighScores : clsGameScreen2D, iGameScreenHighScores
    {
        #region Attributes

        /// <summary>
        /// Update advances scoreMode by one and wraps it, so tables follow this declaration order:
        /// LocalClassic, LocalDualStick, GlobalClassic, GlobalDualStick, then back to LocalClassic.
        /// </summary>
        enum enScoreMode {LocalClassic, LocalDualStick, GlobalClassic, GlobalDualStick};

        /// <summary>
        /// Reads myRenderTarget, which Draw fills each frame, and its final texture is what OutPut
        /// exposes.
        /// </summary>
        clsPostProcessManager myPP;

        clsTexture2D txCloudsA;
        clsTexture2D txCloudsB;

        clsSpriteStatic spCloudsA;
        clsSpriteStatic spCloudsB;

        Highscore[] realScores = new Highscore[50]; // stores the scores of the high score holders retrieved from the high scores component
        Highscore[] tempScores = new Highscore[50]; // stores the scores of scores meeting the score mode requirement

        SpriteFont sfRankFont;

        /// <summary>
        /// As a field it starts at 0, so LocalClassic is the first table shown.
        /// </summary>
        enScoreMode scoreMode;
        /// <summary>
        /// Counts updates from 0 to 59, and scores are reloaded only when it is 0.
        /// </summary>
        int refreshCounter;
        /// <summary>
        /// Left x of the score table; while it is 0, Draw skips the title and table.
        /// </summary>
        int hOffSet;
        /// <summary>
        /// Rises and falls by 0.01 per update, so a full fade in or out takes about 100 updates.
        /// </summary>
        float scoreAlpha;
        /// <summary>
        /// Grows by 0.01 per update: fade-in runs below 1.0, fade-out above 4.0, and past 5.0 the
        /// next table starts, so each table lasts about 500 updates.
        /// </summary>
        float scoreTimeOut;

        #endregion

        #region Properties

        /// <summary>
        /// Returns the post-processed image, not the raw render target.
        /// </summary>
        public override Texture2D OutPut { get { return myPP.OutPut.OutPut; } }

        #endregion

        #region Methods

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // ESCAPE BACK OR PRESS B TO EXIT TO TITLE MENU IN REVERSE
            if (objGame.Controller.newGamePadState.Buttons.Back == ButtonState.Pressed || objGame.Controller.newGamePadState.Buttons.B == ButtonState.Pressed || objGame.Controller.IsNewKeyPress(Keys.Escape))
            {
                // Only an Active screen reacts, so held or repeated presses while Leaving do not
                // load the title again.
                if (myState == enGameScreenState.Active)
                {
                    if (objGame.CanLoadScreen())
                    {
                        myState = enGameScreenState.Leaving;
                        objGame.LoadScreen("TITLE", typeof(clsGameScreenTitle));
                    }
                }
            }

            #region Clouds

            // CLOUDS
            spCloudsA.Angle += 0.025f;
            // Both clouds turn at the same rate in opposite directions.
            spCloudsB.Angle -= 0.025f;

            #endregion

            #region High Scores

            // Increment the refresh counter
            refreshCounter++;

            // Refresh the scores every second
            if (refreshCounter >= 60) refreshCounter = 0;

            // Increment the time for the current score window
            scoreTimeOut += 0.01f;

            // Fade scores in
            if (scoreTimeOut < 1.0f && scoreAlpha < 1.0f) scoreAlpha += 0.01f;

            // Fade scores out
            if (scoreTimeOut > 4.0f && scoreAlpha > 0.0f) scoreAlpha -= 0.01f;

            // Change to the next score window
            if (scoreTimeOut > 5.0f)
            {
                // Resetting refreshCounter here makes the refresh below run on the same frame the
                // mode changes, so the new table loads at once.
                scoreTimeOut = 0;
                refreshCounter = 0;

                // Stepping past the last enum value wraps back to the first.
                scoreMode += 1;
                if (scoreMode > enScoreMode.GlobalDualStick) scoreMode = enScoreMode.LocalClassic;
            }

            // Refresh the scores
            if (refreshCounter == 0)
            {
                // Classic and dual-stick share the same fetch; local modes pass the controller's
                // player index. The two control styles are told apart later by the Message tag.
                switch (scoreMode)
                {
                    case enScoreMode.GlobalClassic: objGame.myHighScoreComponent.GetHighscores(realScores); break;
                    case enScoreMode.GlobalDualStick: objGame.myHighScoreComponent.GetHighscores(realScores); break;
                    case enScoreMode.LocalClassic: objGame.myHighScoreComponent.GetHighscores(realScores, objGame.Controller.playerIndex); break;
                    case enScoreMode.LocalDualStick: objGame.myHighScoreComponent.GetHighscores(realScores, objGame.Controller.playerIndex); break;
                }
                
                // Resets all 50 slots to placeholders, so rows past the matches show "None" and 0
                // instead of the previous table's entries.
                for (int i = 0; i < 50; i++)
                {
                    tempScores[i] = new Highscore();
                    tempScores[i].Gamer = "None";
                    tempScores[i].Message = "None";
                    tempScores[i].Score = 0;
                }

                int matchCount = 0;
                string mode = "";

                // Picks the tag that marks an entry's control style inside its Message.
                switch (scoreMode)
                {
                    case enScoreMode.GlobalClassic: mode = "C|"; break;
                    case enScoreMode.GlobalDualStick: mode = "D|"; break;
                    case enScoreMode.LocalClassic: mode = "C|"; break;
                    case enScoreMode.LocalDualStick: mode = "D|"; break;
                }

                // Null entries are skipped, and matches are packed to the front in fetched order
                // with the tag removed. In classic mode, "C|Ace" becomes "Ace", while a "D|Ace"
                // entry is dropped.
                for (int i = 0; i < 50; i++)
                {
                    if (realScores[i] != null)
                    {
                        if (realScores[i].Message.Contains(mode))
                        {
                            tempScores[matchCount].Gamer = realScores[i].Gamer;
                            tempScores[matchCount].Score = realScores[i].Score;
                            tempScores[matchCount].Message = realScores[i].Message.Replace(mode, "");
                            matchCount++;
                        }
                    }
                }

                hOffSet = 0;
                // Centres a row whose width is estimated as 275 (the 25 + 75 + 175 column steps in
                // Draw) plus the first gamer name's width. A 1280-wide viewport and a 100-pixel
                // name give 640 - (int)(375 * 0.5) = 453.
                hOffSet = (objGame.GraphicsDevice.Viewport.Width / 2) - (int)((275 + (objGame.SpriteFont.MeasureString(tempScores[0].Gamer).X)) * 0.5f);

            } // IF REFRESH RATE

            #endregion
        }

        public override void Draw(GameTime gameTime)
        {
            // Everything is drawn into the render target, which the post-process reads after
            // myRenderTarget.End.
            myRenderTarget.Begin();
            objGame.GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.Black, 1, 0);
            // Additive blending makes the two cloud layers and the text add their colours.
            objGame.SpriteBatch.Begin(SpriteBlendMode.Additive);

            // CLOUDS
            spCloudsA.Draw(gameTime);
            spCloudsB.Draw(gameTime);

            // HIGH SCORES
            string mode = "";

            switch (scoreMode)
            {
                case enScoreMode.GlobalClassic: mode = "Online Scores - Trigger Controls"; break;
                case enScoreMode.GlobalDualStick: mode = "Online Scores - Dual Stick"; break;
                case enScoreMode.LocalClassic: mode = "Local Scores - Trigger Controls"; break;
                case enScoreMode.LocalDualStick: mode = "Local Scores - Dual Stick"; break;
            }

            // scoreAlpha drives the fade of the title and every row.
            Color scoreFade = new Color(1.0f, 1.0f, 1.0f, scoreAlpha);

            if (hOffSet != 0)
            {
                // TITLE
                objGame.SpriteBatch.DrawString(sfRankFont, mode, new Vector2(objGame.GraphicsDevice.Viewport.Width / 2 - (sfRankFont.MeasureString(mode).X / 2), 75), scoreFade);

                // RANK
                for (int i = 0; i < 20; i++)
                {
                    // Rows start at y = 100 and step down by 20 pixels, and only the first 20 of
                    // the 50 slots are drawn.
                    Vector2 txtPosition = new Vector2(hOffSet, 100);
                    txtPosition.Y = txtPosition.Y + (i * 20);

                    objGame.SpriteBatch.DrawString(objGame.SpriteFont, (i + 1).ToString(), txtPosition, scoreFade);

                    // SCORE
                    txtPosition.X = txtPosition.X + 25;

                    // Pads to seven digits, so 1234 shows as "0001234"; longer scores are not cut.
                    string score = tempScores[i].Score.ToString().PadLeft(7, '0');

                    objGame.SpriteBatch.DrawString(objGame.SpriteFont, score, txtPosition, scoreFade);

                    // RANK MESSAGE
                    txtPosition.X = txtPosition.X + 75;

                    objGame.SpriteBatch.DrawString(objGame.SpriteFont, tempScores[i].Message, txtPosition, scoreFade);

                    // GAMER TAG
                    txtPosition.X = txtPosition.X + 175;

                    objGame.SpriteBatch.DrawString(objGame.SpriteFont, tempScores[i].Gamer, txtPosition, scoreFade);
                } // FOR
            } // IF DRAW

            // The sprite batch must end before the render target is closed, so the text reaches
            // the target before post-processing.
            objGame.SpriteBatch.End();
            myRenderTarget.End();

            // POST PROCESSING
            myPP.SetParameters(gameTime);
            // Parameters are set for this frame before the effect runs.
            myPP.Apply();
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            // FONTS
            sfRankFont = objGame.Content.Load<SpriteFont>("Fonts\\RankFont");

            #region Post Processing

            // POST PROCESS
            myPP = new clsPostProcessManager();
            myPP.GameScreen = this;
            myPP.InPut = myRenderTarget;
            // SCANLINES is the only effect added to this chain.
            myPP.Add("SCANLINES", typeof(clsPostProcess_ScanLines), clsObjectBase.Defaults());

            #endregion

            #region Clouds

            // CLOUDS A
            txCloudsA = new clsTexture2D();
            txCloudsA.GameScreen = this;
            txCloudsA.LoadContent("Core\\Textures\\Effects\\clouds_a");

            // CLOUDS B
            txCloudsB = new clsTexture2D();
            txCloudsB.GameScreen = this;
            txCloudsB.LoadContent("Core\\Textures\\Effects\\clouds_b");

            // SPRITE CLOUDS A
            spCloudsA = new clsSpriteStatic();
            spCloudsA.GameScreen = this;
            spCloudsA.Texture = txCloudsA;
            // Both clouds are centred on the viewport and scaled up to cover it.
            spCloudsA.X = objGame.GraphicsDevice.Viewport.Width / 2;
            spCloudsA.Y = objGame.GraphicsDevice.Viewport.Height / 2;
            spCloudsA.Scale = 3.5f;
            // Each colour channel is random from 10 upward, so no channel is fully dark; alpha is
            // 250.
            spCloudsA.Color = new Color((byte)Random.RandomInteger(10, 255), (byte)Random.RandomInteger(10, 255), (byte)Random.RandomInteger(10, 255), (byte)250);
            // The clouds start at a random angle, so each visit looks different.
            spCloudsA.Angle = Random.RandomFloat() * 360;

            // SPRITE CLOUDS B
            spCloudsB = new clsSpriteStatic();
            spCloudsB.GameScreen = this;
            spCloudsB.Texture = txCloudsB;
            spCloudsB.X = objGame.GraphicsDevice.Viewport.Width / 2;
            spCloudsB.Y = objGame.GraphicsDevice.Viewport.Height / 2;
            spCloudsB.Scale = 3.5f;
            spCloudsB.Color = new Color((byte)Random.RandomInteger(10, 255), (byte)Random.RandomInteger(10, 255), (byte)Random.RandomInteger(10, 255), (byte)250);
            spCloudsB.Angle = Random.RandomFloat() * 360;

            #endregion

            // DELAY BEFORE WE BEGIN THE SCREEN TO LESSEN ANY LOADING TIME
            System.Threading.Thread.Sleep(500);

            // Set last, after every asset above has loaded.
            myState = enGameScreenState.Entering;
        }

        #endregion

        /// <summary>
        /// Passes the object manager and id on to the base screen.
        /// </summary>
        public clsGameScreenHighScores(clsObjectBaseManager objectManager, string objectID) : base(objectManager, objectID) { }
        public clsGameScreenHighScores() { }
    } // CLASS
} // NAMESPACE
