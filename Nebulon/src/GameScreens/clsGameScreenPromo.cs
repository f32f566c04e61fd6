using System.Collections.Generic;
using System.Threading;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.Sprites;
using AnarchyEngine.Core.Textures;
using AnarchyEngine.Core.PostProcess;
using AnarchyEngine.Core.ObjectModel;
#if XBOX
using Microsoft.Xna.Framework.Net;
#endif

namespace Nebulon.GameScreens
{
	/// <summary>
	/// This screen is used to serve a promotion to force the player to upgrade.
	/// </summary>
	public class clsGameScreenPromo : clsGameScreen2D, iGameScreenPromo
	{
		#region << Variables >>

		/// <summary>
		/// Post-Processing Manager.
		/// </summary>
		private clsPostProcessManager myPP;

		/// <summary>
		/// Collection for screenshot textures.
		/// </summary>
		private List<clsTexture2D> txShots = new List<clsTexture2D>();

		/// <summary>
		/// Collection for screenshots.
		/// </summary>
		private List<clsSpriteStatic> spShots = new List<clsSpriteStatic>();

		/// <summary>
		/// Current screenshot to show.
		/// </summary>
		private int currentShot = 0;

		/// <summary>
		/// Time to fade screenshot in and out.
		/// </summary>
		private float alpha = 0;
		/// <summary>
		/// Time to wait before loading next screenshot.
		/// </summary>
		private float shotTime = 0;

		#endregion

		/// <summary>
		/// Display the screenshot.
		/// </summary>
		public override Texture2D OutPut
		{
			get
			{
				return myPP.OutPut.OutPut;
			}
		}

		#region << Constructors >>

		/// <summary>
		/// main constructor
		/// </summary>
		/// <param name="objectManager"></param>
		/// <param name="objectID"></param>
		public clsGameScreenPromo(clsObjectBaseManager objectManager, string objectID)
			: base(objectManager, objectID)
		{
		}

		/// <summary>
		/// empty constructor
		/// </summary>
		public clsGameScreenPromo()
			: base()
		{
		}

		#endregion

		/// <summary>
		/// Holds and manages all logic for this screen. 
		/// Base method must be called first, then code.
		/// </summary>
		/// <remarks>
		/// Use code to fade in and out, or some other effect for each sprite in 
		/// spShots. Set determined limit to wait before moving onto next screenshot.
		/// This screen must be forced, or the user is not required to upgrade.
		/// </remarks>
		/// <param name="gameTime">A snapshot of the Game's current timing values.</param>
		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);

			if (alpha < 1f)
			{
				alpha += 0.025f;
			}
			if (alpha > 1f)
			{
				alpha = 1f;
			}
			if (shotTime < 1f)
			{
				shotTime += 0.005f;
			}
			if (shotTime >= 1f)
			{
				shotTime = 0f;
				alpha = 0f;
				currentShot += 1;
				if (currentShot > spShots.Count - 1)
				{
					currentShot = 0;
				}
			}

            //x360 must buy full version
            if (Guide.IsTrialMode)
            {
                if(objGame.Controller.newGamePadState.Buttons.X == ButtonState.Pressed)
                {
                    if(objGame.Controller.oldGamePadState.Buttons.X != ButtonState.Pressed && !Guide.IsVisible)
                    {
                        //buy
                        bool signedin = false;
                        for (int i = 0; i < Gamer.SignedInGamers.Count; i++)
                        {
                            if (
                                Gamer.SignedInGamers[i].PlayerIndex == objGame.Controller.PlayerIndex &&
                                Gamer.SignedInGamers[i].Privileges.AllowPurchaseContent
                            )
                            {
                                signedin = true;
                            }
                        }
                        if (signedin)
                        {
                            //signed in, show the purchasing blade
                            Guide.ShowMarketplace(objGame.Controller.playerIndex);
                        }
                        else
                        {
                            //not signed in, show a message box telling them to sign in
                            Guide.BeginShowMessageBox
                            (
                                objGame.Controller.playerIndex,
                                "Attention",
                                "You must be signed in to LIVE to use this feature.",
                                new string[] { "OK" },
                                0,
                                MessageBoxIcon.Alert,
                                null,
                                null
                            );
                        }
                    }
                }
            }

            //quit once back or A is pressed, once escape is pressed, or once the full version is owned
            if(
                objGame.Controller.newGamePadState.Buttons.Back == ButtonState.Pressed ||
                objGame.Controller.newGamePadState.Buttons.A == ButtonState.Pressed ||
                objGame.Controller.IsNewKeyPress(Keys.Escape) ||
                !Guide.IsTrialMode
            ) 
			{
                if (myState == enGameScreenState.active && objGame.CanLoadScreen())
                {
                    //fade
                    myState = enGameScreenState.closing;

                    //load new screen
                    objGame.LoadScreen("TITLE", typeof(clsGameScreenTitle));
                }
			}
		}

		/// <summary>
		/// Draw the current help information for the player.
		/// </summary>
		/// <param name="gameTime">A snapshot of the Game's current timing values.</param>
		public override void Draw(GameTime gameTime)
		{
			//set render target
			myRenderTarget.Begin();

				//clear
				objGame.GraphicsDevice.Clear(ClearOptions.DepthBuffer | ClearOptions.Target, Color.Black, 1.0f, 0);
	
				//start sprite batch
				objGame.SpriteBatch.Begin(SpriteBlendMode.Additive);

					for(int i=0; i< spShots.Count; i++)
					{
						if (currentShot == i)
						{
							objGame.SpriteBatch.Draw(
								spShots[i].Texture.Resource,
                                new Rectangle(objGame.GraphicsDevice.Viewport.TitleSafeArea.Left, 
                                    objGame.GraphicsDevice.Viewport.TitleSafeArea.Top, 
                                    objGame.GraphicsDevice.Viewport.TitleSafeArea.Width, 
                                    objGame.GraphicsDevice.Viewport.TitleSafeArea.Height),
								new Color(1f, 1f, 1f, alpha)
							);
						}
						else
						{
							objGame.SpriteBatch.Draw(
								spShots[i].Texture.Resource,
								new Rectangle(objGame.GraphicsDevice.Viewport.TitleSafeArea.Left, 
                                    objGame.GraphicsDevice.Viewport.TitleSafeArea.Top, 
                                    objGame.GraphicsDevice.Viewport.TitleSafeArea.Width,
                                    objGame.GraphicsDevice.Viewport.TitleSafeArea.Height),
								new Color(1f, 1f, 1f, 1 - alpha)
							);
						}
					}
				//end sprite batch
				objGame.SpriteBatch.End();

			//unset render target
			myRenderTarget.End();

            //apply post-processing
            myPP.SetParameters(gameTime);
            myPP.Apply();
		}

		/// <summary>
		/// Loads game level assets and instantiates the screen.
		/// </summary>
		protected override void LoadContent()
		{
			base.LoadContent();

			//postprocessing
            myPP = new clsPostProcessManager();
            myPP.GameScreen = this;
            myPP.InPut = myRenderTarget;
            myPP.Add("SCANLINES", typeof(clsPostProcess_ScanLines), clsObjectBase.Defaults());

			//load shots
			LoadShot("Textures\\Shots\\SHOT1");
			LoadShot("Textures\\Shots\\SHOT2");
			LoadShot("Textures\\Shots\\SHOT3");
			LoadShot("Textures\\Shots\\SHOT4");

            Thread.Sleep(500);

			//register for play
			myState = enGameScreenState.loaded;
		}

        /// <summary>
        /// Sets up screenshot to be used for promotion.
        /// </summary>
		private void LoadShot(string sShot)
        {
			//load shot
			txShots.Add(new clsTexture2D());
			txShots[txShots.Count-1].GameScreen = this;
			txShots[txShots.Count-1].LoadContent(sShot);
			txShots[txShots.Count-1].Initialise();

			//position shot
			spShots.Add(new clsSpriteStatic());
			spShots[spShots.Count-1].GameScreen = this;
			spShots[spShots.Count-1].Texture = txShots[txShots.Count-1];
			spShots[spShots.Count-1].Scale = 1f;
			spShots[spShots.Count-1].Color = new Color(1f,1f,1f,1f);
			spShots[spShots.Count-1].Initialise();
			spShots[spShots.Count-1].Position = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2f, objGame.GraphicsDevice.Viewport.Height / 2f);
		}
	}
}
