using Microsoft.Xna.Framework;
using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.Textures;

namespace AnarchyEngine.Core.Particles
{
	// * CLASSES *****************************************************************

	//This Class Defines A Firework Particle System That Inherits The Particle Class In The Anarchy Engine

	public class clsParticleSystem2D_Firework : clsParticleSystem2D
	{
		// * METHODS ********************************************************************

		//This Method Initialises The Firework Particles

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
			//Emit The Smallest Burst

			this.Emit(color, 1);
		}

		//This Method Emits A Burst Of Sparks; A Larger Power Makes A Bigger Burst

		public void Emit(Color color, int power)
		{
			//Get Spark Count

			int sparkCount = 16 * power;

			for (int iSpark = 0; iSpark < sparkCount; iSpark++)
			{
				//Get Next Particle Index

				int index = NextParticleIndex();

				//Emit Particle

				if (index != -1)
				{
					//Create Particle, Evenly Round The Circle And Faster With Power

					myParticles[index].Position = this.Position;
					myParticles[index].Angle = iSpark * 360f / sparkCount + Random.RandomFloat() * 10f;
					myParticles[index].Life = 1;
					myParticles[index].Speed = (2f + Random.RandomFloat() * 2f) * (1f + power * 0.25f);
					myParticles[index].Color = color;
				}
			}
		}

		//This Method Updates The Firework Particle System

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

					//Slow Down And Move Forward

					myParticles[i].Speed = MathHelper.Lerp(myParticles[i].Speed, 0, 0.05f);
					myParticles[i].MoveForward(myParticles[i].Speed);

					//Fade Out

					Color particleColour = myParticles[i].Color;
					myParticles[i].Color = new Color(
						particleColour.R, particleColour.G, particleColour.B,
						(byte)(255f * myParticles[i].Life));

					//Update Scale

					myParticles[i].Scale = myParticles[i].Life;

					//Update Particle

					myParticles[i].Update(gameTime);
				}
			}
		}

		//This method Draws The Firework Particle System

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
