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
using AnarchyEngine.Core.Helpers;

namespace AnarchyEngine.Core.PostProcess
{
	// * CLASSES ******************************************************************

	//This Class Defines A Post Process In The Core Anarchy Engine

	public class clsPostProcess_Static : clsPostProcess, iPostProcess_Static
	{
		// * METHODS *****************************************************************

		//This Method Loads The Content

		public override void LoadContent(string resourceID)
		{
			//Load Shader File

			myEffect = objGameScreen.Content.Load<Effect>(@"Core\Shaders\Post\Static");

			//Setup The Effect

			myEffect.CurrentTechnique = myEffect.Techniques["PostProcess"];
		}

		//This Method Sets Parameters

		public override void SetParameters(GameTime gameTime)
		{
			//Call Base Method

			base.SetParameters(gameTime);

			//Set Parameters

			myEffect.Parameters["Timer"].SetValue(Modulator.ModulatePlus(
			  gameTime.TotalGameTime.TotalSeconds, 0.1f) * 10);
		}

		// * CONSTRUCTORS ********************************************************************

		//This Constructor Is Used When Instantiated From A Object Manager.

		public clsPostProcess_Static(clsObjectBaseManager objectManager, string objectID) :
			base(objectManager, objectID)
		{

		}

		//This Constructor Is Used When Not Instantiated From A Object Manager.

		public clsPostProcess_Static()
		{

		}
	}
}
