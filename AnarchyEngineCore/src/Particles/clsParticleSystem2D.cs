using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using AnarchyEngine.Core.Game;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Sprites;
using AnarchyEngine.Core.Textures;

namespace AnarchyEngine.Core.Particles
{
	// * CLASSES *****************************************************************

	//This Class Defines A Particle System That Inherits The State Sprite Class In The Anarchy Engine

	public abstract class clsParticleSystem2D : clsSpriteStatic, iParticleSystem2D
	{
		// * ATTRIBUTES *****************************************************************

		protected int myIndexPosition;
		/// <summary>
		/// Counted down once per Update by the subclasses. Emit does nothing while it is non-zero.
		/// </summary>
		protected int myEmitTimeOut;

		/// <summary>
		/// A fixed pool reused for the life of the system. A slot with Life == 0 is free, and
		/// NextParticleIndex scans for those, starting from the last slot it handed out.
		/// </summary>
		protected clsParticle2D[] myParticles;
		/// <summary>
		/// Read only when CreateParticles builds the pool. Changing MaxParticles after Initialise
		/// does not resize the pool.
		/// </summary>
		protected int myMaxParticles = 500;

		// * PROPERTIES ************************************************************

		//This Property Gets And Sets The Maximum Number Of Particles

		public int MaxParticles
		{
			get
			{
				return myMaxParticles;
			}
			set
			{
				myMaxParticles = value;
			}
		}

		// * METHODS ********************************************************************

		//This Method Initialises The Particle System

		public override void Initialise()
		{
			//Call Base Method

			base.Initialise();

			//Create Particles

			CreateParticles();
		}

		//This Method Emits A Particle

		public abstract void Emit(Color color);

		//This Method Creates Particles

		protected void CreateParticles()
		{
			//Create Particles

			myParticles = new clsParticle2D[myMaxParticles];

			//Loop Through Particles

			for (int i = 0; i <= myParticles.GetUpperBound(0); i++)
			{
				//Create New Particle

				myParticles[i] = new clsParticle2D();

				//Setup Game Screen

				myParticles[i].GameScreen = this.GameScreen;

				//Setup Texture

				myParticles[i].Texture = myTexture;

				//Check If There Is A Camera

				if (myCamera != null)
				{
					//Add A Camera

					myParticles[i].Camera = myCamera;
				}

				//Disable

				myParticles[i].Life = 0;
				// Life 0 marks the slot as free, so every particle starts unused and hidden until
				// Emit claims it.
				myParticles[i].Speed = 0;

				//Initialise

				myParticles[i].Initialise();
			}
		}

		//This Method Gets The Next Particle Index

		protected int NextParticleIndex()
		{
			//Search Until The End Of The List

			for (int i = myIndexPosition; i <= myParticles.GetUpperBound(0); i++)
			{
				//Check If Particle Is Alive

				if (myParticles[i].Life == 0)
				{
					//Update The Current Index

					myIndexPosition = i;

					//Return The Particle Index

					return i;
				}
			}

			//Search From The Beginning Of The List

			for (int i = 0; i <= myIndexPosition; i++)
			{
				//Check If Particle Is Alive

				if (myParticles[i].Life == 0)
				{
					//Update The Current Index

					myIndexPosition = i;

					//Return The Particle Index

					return i;
				}
			}

			//No Particles Are Available

			return -1;
		}

		// * CONSTRUCTORS ***************************************************************

		//This Constructor Is Used When Not Instantiated From A Object Manager.

		protected clsParticleSystem2D()
		{

		}
	}
}
