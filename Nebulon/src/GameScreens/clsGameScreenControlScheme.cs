/*
 * Shows a control-scheme help image and lets the player pick a scheme with the gamepad.
 * LoadContent builds one texture and its sprite, then marks the screen Loaded. Draw paints that
 * texture stretched over the title-safe area into the screen's render target. Update, once the
 * screen is Active, stores the chosen scheme on the game object and asks it to load the title
 * screen.
 */
using System.Collections.Generic;
using System.Threading;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Particles;
using AnarchyEngine.Core.Sprites;
using AnarchyEngine.Core.Textures;

namespace Nebulon.GameScreens
{
	public class clsGameScreenControlScheme : clsGameScreen2D, iGameScreenControlScheme
	{
		
		//variables

		//help
		private List<clsTexture2D> txHelp = new List<clsTexture2D>();
		private List<clsSpriteStatic> spHelp = new List<clsSpriteStatic>();

		//constructor
		public clsGameScreenControlScheme(clsObjectBaseManager objectManager, string objectID) : base(objectManager, objectID)
		{

		}

		public clsGameScreenControlScheme()
			: base()
		{

		}

		//update
		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);

			//variables
			clsNebulon objNebulon;
			// Reads only the current gamepad state, so a held button matches on every frame, but
			// the screen leaves Active after the first match and the title screen is requested
			// once.
			GamePadButtons currButtons = objGame.Controller.newGamePadState.Buttons;

			//check button pressed
			if ((currButtons.X == ButtonState.Pressed) && myState == enGameScreenState.Active
				&& objGame.CanLoadScreen() == true)
			{
				//set control scheme
				objNebulon = (clsNebulon)this.Game;
				objNebulon.ControlScheme = clsNebulon.enControlScheme.DualStick;

				//load screen
				myState = enGameScreenState.Loading;
				objGame.LoadScreen("TITLE", typeof(clsGameScreenTitle), null);
			}

			// If X and Y are both pressed in one frame, the X branch has already set Loading, so
			// this check fails and DualStick is kept.
			if ((objGame.Controller.newGamePadState.Buttons.Y == ButtonState.Pressed) && myState == enGameScreenState.Active
				&& objGame.CanLoadScreen() == true)
			{
				//set control scheme
				objNebulon = (clsNebulon)this.Game;
				objNebulon.ControlScheme = clsNebulon.enControlScheme.Trigger;

				//load screen
				myState = enGameScreenState.Loading;
				objGame.LoadScreen("TITLE", typeof(clsGameScreenTitle), null);
			}
		}

		//draw
		public override void Draw(GameTime gameTime)
		{
			//begin
			myRenderTarget.Begin();
			objGame.GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.White, 1.0f, 0);
			objGame.SpriteBatch.Begin(SpriteBlendMode.None);

			//help
			Texture2D HelpTexture = spHelp[0].Texture.Resource;
			Rectangle titleSafe = new Rectangle(objGame.GraphicsDevice.Viewport.TitleSafeArea.Left,
					objGame.GraphicsDevice.Viewport.TitleSafeArea.Top,
					objGame.GraphicsDevice.Viewport.TitleSafeArea.Width,
					objGame.GraphicsDevice.Viewport.TitleSafeArea.Height);
			objGame.SpriteBatch.Draw(HelpTexture, titleSafe, Color.White);

			//end
			objGame.SpriteBatch.End();
			myRenderTarget.End();
		}

		protected override void LoadContent()
		{
			//base
			base.LoadContent();

			//help
			txHelp.Add(new clsTexture2D());
			txHelp[txHelp.Count - 1].GameScreen = this;
			txHelp[txHelp.Count - 1].LoadContent(@"Textures\control_scheme");
			txHelp[txHelp.Count - 1].Initialise();
			spHelp.Add(new clsSpriteStatic());
			spHelp[spHelp.Count - 1].GameScreen = this;
			spHelp[spHelp.Count - 1].Texture = txHelp[txHelp.Count - 1];
			spHelp[spHelp.Count - 1].Scale = 1.0f;
			spHelp[spHelp.Count - 1].Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			spHelp[spHelp.Count - 1].Initialise();
			spHelp[spHelp.Count - 1].Position = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2.0f,
					objGame.GraphicsDevice.Viewport.Height / 2.0f);

			//state
			Thread.Sleep(500);
			this.myState = enGameScreenState.Loaded;
		}
	}
}
