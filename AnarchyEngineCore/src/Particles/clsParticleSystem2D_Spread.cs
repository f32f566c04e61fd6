using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace AnarchyEngine.Core.Particles
    {
    /// <summary>
    /// Each Emit places one dust particle near the emitter, and Update shrinks and fades it as its
    /// life decays toward zero.
    /// </summary>
    public class clsParticleSystem2D_Spread : clsParticleSystem2D
        {
        public override void Initialise()
            {
            myTexture = new Textures.clsTexture2D();
            myTexture.GameScreen = objGameScreen;
            myTexture.LoadContent("Core\\Textures\\Particles\\dust");
            base.Initialise();
            }

        public override void Emit(Color color)
            {
            if (myEmitTimeOut != 0) return;
            myEmitTimeOut = 0;

            int nextIndex = NextParticleIndex();
            if (nextIndex != -1)
                {
                // Add to particle:
                Vector2 position = myPosition;
                // Each axis is offset by RandomFloat() * 2 - 1, jittering the spawn point around
                // the emitter.
                position.X += (Helpers.Random.RandomFloat() * 2f - 1f);
                position.Y += (Helpers.Random.RandomFloat() * 2f - 1f);

                myParticles[nextIndex].Position = position;
                myParticles[nextIndex].Angle = Helpers.Random.RandomFloat() * 360f;
                myParticles[nextIndex].Life = 1f;
                // Speed is zero, so the particle stays where it spawned.
                myParticles[nextIndex].Speed = 0f;
                myParticles[nextIndex].Color = color;
                }
            }

        public override void Update(GameTime gameTime)
            {
            base.Update(gameTime);

            if (myEmitTimeOut > 0)
                myEmitTimeOut--;

            for (int i = 0; i <= myParticles.GetUpperBound(0); i++)
                {
                if (myParticles[i].Life > 0f)
                    {
                    // Calculate life:
                    myParticles[i].Life = MathHelper.Lerp(myParticles[i].Life, -.1f, .1f);

                    // Check:
                    if (myParticles[i].Life < 0f)
                        myParticles[i].Life = 0f;

                    // Fade out:
                    Color theColor = myParticles[i].Color;
                    // Alpha is life scaled to 0..255, so life 0.5 gives 127 after the byte cast.
                    myParticles[i].Color = new Color(theColor.R, theColor.G, theColor.B, (byte)(255f * myParticles[i].Life));

                    // Grow out:
                    myParticles[i].Scale = 1f + (myParticles[i].Life) * 2f;
                    }
                }
            }

        public override void Draw(GameTime gameTime)
            {
            for (int i = 0; i <= myParticles.GetUpperBound(0); i++)
                {
                if (myParticles[i].Life > 0f)
                    myParticles[i].Draw(gameTime);
                }
            }
        }
    }
