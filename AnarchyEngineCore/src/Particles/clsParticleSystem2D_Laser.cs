using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.Textures;

namespace AnarchyEngine.Core.Particles
{
	// * CLASSES *****************************************************************

	//This Class Defines A Laser Particle System That Inherits The Particle Class In The Anarchy Engine

	public class clsParticleSystem2D_Laser : clsParticleSystem2D
	{
		// * ATTRIBUTES *****************************************************************

		float baseScale = 0.25f;

		// * PROPERTIES ************************************************************

		//This Property Gets And Sets The Base Scale

		public float BaseScale
		{
			// Smallest scale a segment shrinks to. Scale runs from BaseScale + 1 at Life 1 down to
			// BaseScale at Life 0, for example 1.25 down to 0.25.
			get
			{
				return baseScale;
			}
			set
			{
				baseScale = value;
			}
		}

		// * METHODS ********************************************************************

		//This Method Initialises The Laser Particles

		public override void Initialise()
		{
			//Get Texture

			myTexture = new clsTexture2D();

			//Set The Game Screen

			myTexture.GameScreen = objGameScreen;

			//Load Content

			myTexture.LoadContent(@"Core\Textures\Particles\trail");

			//Call Base Method

			base.Initialise();
		}

		//This Method Emits A Particle

		public override void Emit(Color color)
		{
			//Check For Emit Time Out

			if (myEmitTimeOut != 0)
			{
				// Emit returns without spawning anything while the timeout is running.
				return;
			}

			//Update Emit Time Out

			myEmitTimeOut = 0;

			//Get Next Particle Index

			int index = NextParticleIndex();


			//Check If A Particle Is Available

			if (index != -1)
			{
				//Get Position

				Vector2 position = this.Position;

				//Calculate Offset

				position.X += (Random.RandomFloat() * 2 - 1);
				// Jitters the spawn point by up to about one pixel per axis, so the trail looks
				// less uniform.
				position.Y += (Random.RandomFloat() * 2 - 1);

				//Create Particle

				myParticles[index].Position = position;
				// Random rotation in degrees, so trail segments do not all look alike.
				myParticles[index].Angle = Random.RandomFloat() * 360;
				myParticles[index].Life = 1;
				myParticles[index].Speed = 0;
				myParticles[index].Color = color;
			}

		}

		//This Method Updates The Laser Particle System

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

					myParticles[i].Life = MathHelper.Lerp(myParticles[i].Life, -0.1f, 0.1f);
					// The Lerp targets -0.1 at rate 0.1 (1, then 0.89, then 0.791), so Life
					// crosses zero. The clamp keeps 0 as the exact free-slot value.
					if (myParticles[i].Life < 0)
					{
						myParticles[i].Life = 0;
					}

					//Update Colour

					Color particleColour = myParticles[i].Color;

					// Life stays in [0, 1], so the alpha byte stays in 0..255 and the segment
					// fades out as it dies.
					myParticles[i].Color = new Color(
						particleColour.R, particleColour.G, particleColour.B,
						(byte)(255f * myParticles[i].Life));

					//Update Scale

					myParticles[i].Scale = this.baseScale + 
					  (myParticles[i].Life * 1f);
				}
			}
		}

		//This method Draws The Laser Particle System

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
