using Microsoft.Xna.Framework;
using AnarchyEngine.Core.Textures;

namespace AnarchyEngine.Core.Particles
{
	// * CLASSES *****************************************************************

	//This Class Defines A Ripple Particle System That Inherits The Particle Class In The Anarchy Engine.
	//Each Ripple Is A Ring That Grows And Fades; It Is Drawn Into The Refraction Target.

	public class clsParticleSystem2D_Ripple : clsParticleSystem2D
	{
		// * METHODS ********************************************************************

		//This Method Initialises The Ripple Particles

		public override void Initialise()
		{
			//Get Texture

			myTexture = new clsTexture2D();

			//Set The Game Screen

			myTexture.GameScreen = objGameScreen;

			//Load Content

			myTexture.LoadContent(@"Core\Textures\Particles\ripple");

			//Call Base Method

			base.Initialise();
		}

		//This Method Emits A Ripple At The Position Of The System

		public override void Emit(Color color)
		{
			//Get Next Particle Index

			int index = NextParticleIndex();

			//Emit Particle

			if (index != -1)
			{
				myParticles[index].Position = this.Position;
				myParticles[index].Life = 1;
				myParticles[index].Scale = 0;
				myParticles[index].Color = color;
			}
		}

		//This Method Updates The Ripple Particle System

		public override void Update(GameTime gameTime)
		{
			//Call Base Method

			base.Update(gameTime);

			//Loop Through Particles

			for (int i = 0; i <= myParticles.GetUpperBound(0); i++)
			{
				//Check If Particle Is Alive

				if (myParticles[i].Life > 0)
				{
					//Update Life, Clamped So 0 Stays The Free-Slot Value

					myParticles[i].Life -= 0.02f;
					if (myParticles[i].Life < 0)
					{
						myParticles[i].Life = 0;
					}

					//Grow

					myParticles[i].Scale += 0.1f;

					//Fade Out

					Color particleColour = myParticles[i].Color;
					myParticles[i].Color = new Color(
						particleColour.R, particleColour.G, particleColour.B,
						(byte)(255f * myParticles[i].Life));

					//Update Particle

					myParticles[i].Update(gameTime);
				}
			}
		}

		//This method Draws The Ripple Particle System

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
