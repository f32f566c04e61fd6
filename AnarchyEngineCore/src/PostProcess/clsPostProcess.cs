using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.RenderTargets;

namespace AnarchyEngine.Core.PostProcess
{
	// * CLASSES ******************************************************************

	//This Class Defines A Effect In The Core Anarchy Engine

	public abstract class clsPostProcess : clsObjectResource, iPostProcess
	{
		// * ATTRIBUTES ****************************************************************

		protected Effect myEffect;
		/// <summary>
		/// Set from outside through InPut and may stay null. In that case SetParameters does not
		/// bind a texture.
		/// </summary>
		protected clsRenderTarget myRenderTargetIn;
		protected clsRenderTarget myRenderTargetOut;
		/// <summary>
		/// Created in Initialise, which needs GameScreen.Game to be set already.
		/// </summary>
		protected clsFullScreenQuad myFSQ;

		// * PROPERTIES ***************************************************************

		//Input

		public clsRenderTarget InPut
		{
			set
			{
				myRenderTargetIn = value;
			}
		}

		//Output

		public clsRenderTarget OutPut
		{
			get
			{
				return myRenderTargetOut;
			}
		}

		// * METHODS *****************************************************************

		//This Method Initialises The Effect

		public override void Initialise()
		{
			//Call The Base Method

			base.Initialise();

			//Initialise Full Screen Quad

			myFSQ = new clsFullScreenQuad(objGameScreen.Game);

			//Create RenderTarget

			myRenderTargetOut = new clsRenderTarget();

			//Setup Game Screen

			myRenderTargetOut.GameScreen = objGameScreen;

			//Initialise Render Target

			myRenderTargetOut.Initialise();
		}

		//THis Method Sets Parameters

		public virtual void SetParameters(GameTime gameTime)
		{
			//Set Texture In

			if (myRenderTargetIn != null)
			{
				// The effect must declare a parameter named "TextureIN". Otherwise the lookup
				// yields null and SetValue throws.
				myEffect.Parameters["TextureIN"].SetValue(myRenderTargetIn.OutPut);
			}
		}

		//This Method Applies The Effect

		public void Apply()
		{
			//Configure Graphics Device

			this.objGameScreen.Game.GraphicsDevice.RenderState.AlphaBlendEnable = false;

			//Call Full Screen Quad Method

			myFSQ.PrepareGraphicsDevice();

			//Setup RenderTarget 

			myRenderTargetOut.Begin();

			//Set Technique 

			myEffect.Begin();

			//Run Shader

			foreach (EffectPass pass in myEffect.CurrentTechnique.Passes)
			{
				// Each pass draws the full-screen quad into the output target, which Begin made
				// current. With alpha blending turned off, the shader output replaces the target's
				// contents instead of mixing with them.
				pass.Begin();
				myFSQ.Render();
				pass.End();
			}

			//End Techinque

			myEffect.End();

			//End Render Target

			myRenderTargetOut.End();
		}

		// * CONSTRUCTORS ********************************************************************

		//This Constructor Is Used When Instantiated From A Object Manager.

		public clsPostProcess(clsObjectBaseManager objectManager, string objectID) :
			base(objectManager, objectID)
		{

		}

		//This Constructor Is Used When Not Instantiated From A Object Manager.

		public clsPostProcess()
		{

		}
	}
}
