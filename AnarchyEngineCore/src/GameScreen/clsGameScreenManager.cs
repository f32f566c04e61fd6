using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using AnarchyEngine.Core.Game;
using AnarchyEngine.Core.ObjectModel;

namespace AnarchyEngine.Core.GameScreen
{
	// * CLASSES *****************************************************************

	//This Class Defines A Game Screen Manager Class In The Anarchy Engine.

	public class clsGameScreenManager : clsObjectBaseManager, iGameScreenManager
	{
		// * ATTRIBUTES *****************************************************************

		protected clsGameBase objGame;

		// * PROPERTIES ************************************************************

		//This Property Gets And Sets The Game Object

		public clsGameBase Game
		{
			// Game must be assigned before Add. Add copies it into each screen, and the screen's
			// Initialise immediately reads Game.Services.
			get
			{
				return objGame;
			}
			set
			{
				objGame = value;
			}
		}

		// * METHODS ********************************************************************

		//This Method Adds An Object 

		public override void Add(string objectKey, Type objectType, object[] objectParameters)
		{
			//Call The Base Method

			base.Add(objectKey, objectType, objectParameters);

			//Add The Game Object

			this.Object(objectKey).Game = objGame;

			//Initialise The Object

			this.Object(objectKey).Initialise();
		}

		//This Method Gets An Object 

		public clsGameScreenBase Object(string objectKey)
		{
			//Return The Typed Object

			return (clsGameScreenBase)base.Object(objectKey);
		}

		// * CONSTRUCTORS ***************************************************************

		//This Constructor Is Used When Instantiated From A Object Manager.

		public clsGameScreenManager(clsObjectBaseManager objectManager, string objectID) :
			base(objectManager, objectID)
		{
			//Set The Type

			myType = typeof(clsGameScreenBase);
		}

		//This Constructor Is Used When Not Instantiated From A Object Manager.

		public clsGameScreenManager()
		{
			//Set The Type

			myType = typeof(clsGameScreenBase);
		}
	}
}
