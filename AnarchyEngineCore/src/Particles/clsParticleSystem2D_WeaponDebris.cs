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

	//This Class Defines A Weapon Debris Particle System That Inherits The Particle Class In The Anarchy Engine

	public class clsParticleSystem2D_WeaponDebris : clsParticleSystem2D
	{
		// * METHODS ********************************************************************

		//This Method Initialises The Weapon Debris Particles

		public override void Initialise()
		{
			//Get Texture

			myTexture = new clsTexture2D();

			//Set The Game Screen

			myTexture.GameScreen = objGameScreen;

			//Load Content

			myTexture.LoadContent(@"Core\Textures\Particles\firework");

			//Call Base Method

			base.Initialise();
		}

		//This Method Emits A Particle

		public override void Emit(Color color)
		{
			//Get Random Angle

			int angle = Random.RandomInteger(0, 359);

			//Emit Impact

			this.Emit(color, angle);
		}

		//This Method Emits A Particle Impact

		public void Emit(Color color, float angle)
		{
			//Check For Emit Time Out

			if (myEmitTimeOut != 0)
			{
				// Emit returns without spawning anything while the timeout is running.
				return;
			}

			//Update Emit Time Out

			myEmitTimeOut = 0;

			//Get Debris

			float debrisCount = 2 + Random.RandomInteger(0, 2);

			//Check If A Particle Is Available

			for (int iDebris = 0; iDebris <= debrisCount; iDebris++)
			{
				//Get Next Particle Index

				int index = NextParticleIndex();

				//Emit Particle

				if (index != -1)
				{
					//Create Particle

					myParticles[index].Position = this.Position;
					// Spreads each piece within 45 degrees either side of the given angle.
					myParticles[index].Angle = angle + (Random.RandomFloat() * 90 - 45);
					myParticles[index].Life = 1;
					// Every piece starts at a base speed of 3 plus a random amount.
					myParticles[index].Speed = 3f + Random.RandomFloat();
					myParticles[index].Color = color;
				}
			}
		}

		//This Method Updates The Weapon Debris Particle System

		public override void Update(GameTime gameTime)
		{
			//Call Base Method

			base.Update(gameTime);

			//Check For Emit Time Out

			if (myEmitTimeOut > 0)
			{
				// Stops at zero, so the timeout never goes negative.
				myEmitTimeOut--;
			}

			//Loop Through Particles

			for (int i = 0; i <= myParticles.GetUpperBound(0); i++)
			{
				//Check If Particle Is Alive

				if (myParticles[i].Life > 0)
				{
					//Update Life

					myParticles[i].Life -= Random.RandomFloat() / 100;
					// Life drops by a random small amount each update, so pieces die at different
					// times. The clamp keeps 0 as the exact free-slot value.
					if (myParticles[i].Life < 0)
					{
						myParticles[i].Life = 0;
					}

					//Update Move Forward

					myParticles[i].Speed = MathHelper.Lerp(myParticles[i].Speed, 0, 0.075f);

					//Move Forward

					myParticles[i].MoveForward(myParticles[i].Speed * 1.5f);

					//Update Colour

					Color particleColour = myParticles[i].Color;

					// Life stays in [0, 1], so the alpha byte stays in 0..255.
					myParticles[i].Color = new Color(
						particleColour.R, particleColour.G, particleColour.B,
						(byte)(255f * myParticles[i].Life));

					//Update Scale

					myParticles[i].Scale = myParticles[i].Speed * 0.25f;

					//Update Particle

					myParticles[i].Update(gameTime);
				}
			}
		}

		//This method Draws The Weapon Debris Particle System

		public override void Draw(GameTime gameTime)
		{
			//Loop Through Particles

			for (int i = 0; i <= myParticles.GetUpperBound(0); i++)
			{
				//Check If Particle Is Alive

				if (myParticles[i].Life > 0)
				{
					//Draw The Particle

					myParticles[i].Draw(gameTime);
				}
			}
		}
	}
}
