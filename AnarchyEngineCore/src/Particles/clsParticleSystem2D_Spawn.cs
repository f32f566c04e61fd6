/*
 * Spawn effect for a 2D particle system: each emitted particle appears at the emitter with full
 * life, then each Update fades its alpha, shrinks it and turns it, and Draw shows only particles
 * with life left.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AnarchyEngine.Core.Textures;

namespace AnarchyEngine.Core.Particles
{
    public class clsParticleSystem2D_Spawn : clsParticleSystem2D
    {
        #region Inherited Methods
        /// <summary>
        /// The texture is loaded before base.Initialise runs.
        /// </summary>
        public override void Initialise()
        {
            myTexture = new clsTexture2D();
            myTexture.GameScreen = objGameScreen;
            myTexture.LoadContent(@"Core\Textures\Particles\spawn");

            base.Initialise();
        }

        public override void Emit(Color color)
        {
            // Emission is skipped while the timeout is nonzero; NextParticleIndex returns -1 when
            // no slot is free, and then nothing is emitted.
            if (myEmitTimeOut != 0) return;
            myEmitTimeOut = 0;

            int particleIndex = NextParticleIndex();
            if (particleIndex != -1)
            {
                myParticles[particleIndex].Position = myPosition;
                myParticles[particleIndex].Angle = 0;
                myParticles[particleIndex].Life = 1f;
                myParticles[particleIndex].Speed = 0;

                myParticles[particleIndex].Color = color;
            }
        }
        
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (myEmitTimeOut > 0) myEmitTimeOut--;

            for (int i = 0; i <= myParticles.GetUpperBound(0); i++)
            {
                if (myParticles[i].Life > 0)
                {
                    // Life moves 5% of the way toward -0.1 on each update, so it drops below zero
                    // in a finite number of steps and is clamped to 0; from 1 it goes to 0.945.
                    // Alpha is 255 times life and scale is 0.5 plus twice life, so a new particle
                    // has scale 2.5.
                    myParticles[i].Life = MathHelper.Lerp(myParticles[i].Life, -0.1f, 0.05f);
                    myParticles[i].Angle -= 1;

                    if (myParticles[i].Life < 0) myParticles[i].Life = 0;

                    Color c = myParticles[i].Color;
                    myParticles[i].Color = new Color(c.R, c.G, c.B, (byte)(255f * myParticles[i].Life));
                    myParticles[i].Scale = 0.5f + (myParticles[i].Life * 2);
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            for (int i = 0; i <= myParticles.GetUpperBound(0); i++)
            {
                if (myParticles[i].Life > 0) myParticles[i].Draw(gameTime);
            }
        }
        #endregion
    }
}
