using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using AnarchyEngine.Core.Game;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Threading;

namespace AnarchyEngine.Core.GameScreen
{
	// * CLASSES ******************************************************************

	//This Class Defines A Game Screen In The Anarchy Engine.

	public abstract class clsGameScreenBase : clsObjectBase, iGameScreenBase
	{
		// * ATTRIBUTES *****************************************************************

		protected clsGameBase objGame;
		/// <summary>
		/// This content manager belongs to the screen and is created in Initialise. Content is null
		/// before Initialise runs.
		/// </summary>
		protected ContentManager myContent;

		/// <summary>
		/// The fade-in state moves to Active, and the fade-out state moves to Done. Other states
		/// leave the fade unchanged.
		/// </summary>
		protected enGameScreenState myState;
		/// <summary>
		/// Amount added or removed per Update. At 0.05 a full fade takes 20 updates.
		/// </summary>
		protected float myFadeSpeed = 0.05f;

		/// <summary>
		/// LoadContent runs on the "CONTENT" worker, not the game thread. Overrides must not assume
		/// they run on the update thread or that loading has finished.
		/// </summary>
		protected clsThreadManager myThreadManager;
		protected clsThreadWorker myThreadWorker;

		/// <summary>
		/// Stays in [0, 1] because both fade branches clamp it.
		/// </summary>
		protected float myFade;

		// * PROPERTIES ***********************************************************

		//This Property Returns The Game Object

		public clsGameBase Game
		{
			get
			{
				return objGame;
			}
			set
			{
				objGame = value;
			}
		}

		//This Property Returns The Content Manager

		public ContentManager Content
		{
			get
			{
				return myContent;
			}
		}

		//This Property Gets And Sets The Game State

		public enGameScreenState State
		{
			get
			{
				return myState;
			}
			set
			{
				myState = value;
			}
		}

		//This Property Gets The Game Fade

		public float Fade
		{
			get
			{
				return myFade;
			}
		}

		//This Property Gets The Output Of The Game Screen

		public abstract Texture2D OutPut
		{
			get;
		}

		// * METHODS ********************************************************************

		//This Methods Intialises The Game Screen

		public override void Initialise()
		{
			//Create New Content Manager

			myContent = new ContentManager(objGame.Services, "Content");

			//Create The Thread Manager

			myThreadManager = new clsThreadManager();

			//Create The Thread Worker

			myThreadWorker = new clsThreadWorker();

			//Assign The Method To The Delegate

			myThreadWorker.evThreadTask += new deThreadTask(LoadContent);

			//Add The Worker And Thread To The Manager

			myThreadManager.AddWorker("CONTENT", myThreadWorker);

			//Start The Worker

			myThreadManager.StartWorker("CONTENT");
		}

		//This Method Updates The Game Screen

		public virtual void Update(GameTime gameTime)
		{
			//Fade In

			if (myState == enGameScreenState.FadeIn)
			{
				//Update Fade

				myFade += myFadeSpeed;

				//Check If Fade Has Reached 100%

				if (myFade >= 1.0f)
				{
					//States

					myFade = 1.0f;
					// The value is snapped to exactly 1 so an overshoot, such as 1.0000001, never
					// leaks into drawing.
					myState = enGameScreenState.Active;
				}
			}

			//Fade Out

			if (myState == enGameScreenState.FadeOut)
			{
				//Subtract Fade

				myFade -= myFadeSpeed;

				//Check If Fade Is Less Than 0%

				if (myFade <= 0.0f)
				{
					//States

					myFade = 0.0f;
					// Done is only reached through fade-out, after the fade has been clamped to 0.
					myState = enGameScreenState.Done;
				}
			}
		}

		//This Method Draws The Game Screen

		public virtual void Draw(GameTime gameTime)
		{

		}

		//This Method Loads The Content

		protected virtual void LoadContent()
		{

		}

		// * CONSTRUCTORS ***************************************************************

		//This Constructor Is Used When Instantiated From A Object Manager.

		public clsGameScreenBase(clsObjectBaseManager objectManager, string objectID) :
			base(objectManager, objectID)
		{

		}

		//This Constructor Is Used When Not Instantiated From A Object Manager.

		public clsGameScreenBase()
		{
			
		}
	}
}
