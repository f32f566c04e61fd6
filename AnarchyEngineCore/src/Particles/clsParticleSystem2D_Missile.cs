/*
 * Emits flame-textured particles at the system's position, each with a random angle, full life and
 * no speed, then fades and shrinks them each update until their life reaches zero. Emit fills a
 * free slot from NextParticleIndex, Update ages every live particle and counts the emit timeout
 * down, and Draw draws only particles whose life is above zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AnarchyEngine.Core.Textures;
using AnarchyEngine.Core.Helpers;

namespace AnarchyEngine.Core.Particles
{
    public class clsParticleSystem2D_Missile : clsParticleSystem2D
	{
        #region Methods
        public override void Initialise()
        {
            myTexture = new clsTexture2D();
            myTexture.GameScreen = objGameScreen;
            myTexture.LoadContent(@"Core\Textures\Particles\flame");
            base.Initialise();
        }
        public override void Emit(Color color)
        {
            // No particle is emitted while the timeout is not zero; Update lowers a positive
            // timeout by one per call.
            if (myEmitTimeOut != 0)
                return;
            myEmitTimeOut = 0;
            int particleIndex = NextParticleIndex();

            // NextParticleIndex gives -1 when no slot is free, and the emit is then dropped.
            if (particleIndex != -1)
            {
                myParticles[particleIndex].Position = myPosition;
                myParticles[particleIndex].Angle = Random.RandomFloat() * 360.0f;
                myParticles[particleIndex].Life = 1.0f;
                myParticles[particleIndex].Speed = 0.0f;
                myParticles[particleIndex].Color = color;
            }
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (myEmitTimeOut > 0)
            {
                myEmitTimeOut--;
            }
            for (int i = 0; i <= myParticles.GetUpperBound(0); i++)
            {
                if (myParticles[i].Life > 0.0f)
                {
                    // Moves life 10% of the way toward -0.1, so the new life is 0.9*life - 0.01:
                    // 1.0 gives 0.89, then about 0.79. Because the target is below zero, life
                    // crosses zero after a finite number of updates, and the clamp below holds it
                    // at 0.
                    myParticles[i].Life = MathHelper.Lerp(myParticles[i].Life, -0.1f, 0.1f);
                    if (myParticles[i].Life < 0.0f)
                    {
                        myParticles[i].Life = 0.0f;
                    }

                    Color particleColour = myParticles[i].Color;
                    // RGB stay as emitted while alpha and scale follow life: at life 0.89, alpha
                    // is (byte)226.95, which is 226, and scale is 0.2225.
                    myParticles[i].Color = new Color(particleColour.R, particleColour.G, particleColour.B, (byte)(255.0f * myParticles[i].Life));
                    myParticles[i].Scale = myParticles[i].Life * 0.25f;
                }
            }
        }
        public override void Draw(GameTime gameTime)
        {
            for (int i = 0; i <= myParticles.GetUpperBound(0); i++)
            {
                if (myParticles[i].Life > 0.0f)
                {
                    myParticles[i].Draw(gameTime);
                }
            }
        }
        #endregion
    }
}
