using System.Threading;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.Sprites;
using AnarchyEngine.Core.Textures;
using AnarchyEngine.Core.ObjectModel;
#if XBOX
using Microsoft.Xna.Framework.Net;
#endif

namespace Nebulon.GameScreens
{
	/// <summary>
	/// This class is used to represent the beginning of the game.
	/// </summary>
	public class clsGameScreenStart : clsGameScreen2D, iGameScreenStart
	{
		#region << Variables >>

		private Song sng_Music;

		private SpriteFont sfCreditFont;

		private clsTexture2D txLogo;
		private clsTexture2D txText;
		private clsSpriteStatic spLogo;
		private clsSpriteStatic spText;

		private bool bWelcome = false;
		private bool bStartPress = false;

		#endregion

		#region << Constructors >>

		/// <summary>
		/// main constructor
		/// </summary>
		/// <param name="objectManager"></param>
		/// <param name="objectID"></param>
		public clsGameScreenStart(clsObjectBaseManager objectManager, string objectID)
			: base(objectManager, objectID)
		{
		}

		/// <summary>
		/// empty constructor
		/// </summary>
		public clsGameScreenStart()
			: base()
		{
		}

		#endregion

		/// <summary>
		/// checks every controller for start or back presses
		/// </summary>
		public override void Update(GameTime gameTime)
		{
			//welcome
			if(!bWelcome)
			{
				//ok for Gamer Convention Demo
				objGame.PlaySound("voice_welcome");
				bWelcome = true;
			}

			//rotate logo
			spLogo.Angle += 0.1f;

            GamePad.SetVibration(objGame.Controller.playerIndex, 0f, 0f);

            //change to other screen
            GamePadState myPad = new GamePadState();
            for (int i = 0; i <= 3; i++)
            {
                //get current pad
                myPad = GamePad.GetState((PlayerIndex)i);

                if (myPad.Buttons.Start == ButtonState.Pressed && myState == enGameScreenState.active && objGame.CanLoadScreen())
                {
                    //set controller
                    //must be set now so the proper disconnected screen will show
                    objGame.Controller.playerIndex = (PlayerIndex)i; 
                    
                    //setup storage
                    objGame.StorageDeviceManager.Player = (PlayerIndex)i;
                    objGame.StorageDeviceManager.PromptForDevice();

                    //update
                    myState = enGameScreenState.closing;

                    //load new screen
                    objGame.LoadScreen("CONTROLS", typeof(clsGameScreenControlScheme));
                }

                if(myPad.Buttons.Back == ButtonState.Pressed && myState == enGameScreenState.active)
                {
                    objGame.Exit();
                }
            }

			//check screen time out
			base.Update(gameTime);
		}

		/// <summary>
		/// draws the screen
		/// </summary>
		public override void Draw(GameTime gameTime)
		{
			//set render target
			myRenderTarget.Begin();

			//clear
            objGame.GraphicsDevice.Clear(ClearOptions.DepthBuffer | ClearOptions.Target, Color.White, 1.0f, 0);

			//start sprite batch
			objGame.SpriteBatch.Begin(SpriteBlendMode.None);
			//draw content to rendert arget
			spText.Draw(gameTime);
			//end sprite batch
			objGame.SpriteBatch.End();

			//start sprite batch
			objGame.SpriteBatch.Begin(SpriteBlendMode.AlphaBlend);
			//draw content to rendert arget
			spLogo.Draw(gameTime);
            //draw text
            Vector2 drawPos = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2f, objGame.GraphicsDevice.Viewport.Height / 2f + 50);
            drawPos.X -= sfCreditFont.MeasureString("PRESS START").X * 0.5f;
            objGame.SpriteBatch.DrawString(
                sfCreditFont,
                "PRESS START",
                drawPos,
                new Color(0.1f, 0.1f, 0.1f, 0.25f * Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds, 3))
            );
            //draw text
            drawPos = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2f, objGame.GraphicsDevice.Viewport.Height / 2f + 75);
            drawPos.X -= sfCreditFont.MeasureString("PRESS BACK TO QUIT").X * 0.5f;
            objGame.SpriteBatch.DrawString(
                sfCreditFont,
                "PRESS BACK TO QUIT",
                drawPos,
                new Color(0.1f, 0.1f, 0.1f, 0.1f)
            );
			//end sprite batch
			objGame.SpriteBatch.End();

			//unset render target
			myRenderTarget.End();
		}

		protected override void LoadContent()
		{
			base.LoadContent();

			//clear old storage, new one will be chosen in controls screen
			objGame.StorageDeviceManager.ClearDevice();

			//load texture
			txLogo = new clsTexture2D();
			txLogo.GameScreen = this;
			txLogo.LoadContent("Textures\\loginLogo");
			txLogo.Initialise();

			//load texture
			txText = new clsTexture2D();
			txText.GameScreen = this;
			txText.LoadContent("Textures\\loginText");
			txText.Initialise();

			//instantiate sprites
			spLogo = new clsSpriteStatic();
			spLogo.GameScreen = this;
			spLogo.Texture = txLogo;
			spLogo.Scale = 4;
			spLogo.Color = new Color(1f,1f,1f,0.025f);
			spLogo.Position = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2f, objGame.GraphicsDevice.Viewport.Height / 2f - 100);
			spLogo.Initialise();

			//instantiate sprites
			spText = new clsSpriteStatic();
			spText.GameScreen = this;
			spText.Texture = txText;
			spText.Scale = 1;
			spText.Position = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2f, objGame.GraphicsDevice.Viewport.Height / 2f);
			spText.Initialise();

			//load music
			sng_Music = objGame.Content.Load<Song>("Audio\\Music\\T3");
			MediaPlayer.Play(sng_Music);

			//fonts
			sfCreditFont = objGame.Content.Load<SpriteFont>("Fonts\\RankFont");

			Thread.Sleep(1000);

			//register for play
			myState = enGameScreenState.loaded;
		}
	}
}
