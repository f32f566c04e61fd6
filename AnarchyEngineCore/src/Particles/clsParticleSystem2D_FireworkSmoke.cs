/*
 * Emits puffs of smoke particles at the system's position in the given colour, then ages, fades
 * and spins them each update and draws only the live ones. Emit fills free slots from the base
 * class's particle array, and Update drives both the emit timeout and each particle's life. Life
 * is also the fade input: opacity follows a sine of life, so a puff is clearest at life 0.5.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Random = AnarchyEngine.Core.Helpers.Random;

namespace AnarchyEngine.Core.Particles
    {
    public class clsParticleSystem2D_FireworkSmoke : clsParticleSystem2D
        {
        public override void Initialise()
            {
            myTexture = new Textures.clsTexture2D();
            myTexture.GameScreen = objGameScreen;
            myTexture.LoadContent("Core\\Textures\\Particles\\fireworkSmoke");
            base.Initialise();
            }

        public override void Emit(Color color)
            {
            if (myEmitTimeOut != 0) return;
            myEmitTimeOut = 0;

            // The loop below runs while i <= puffAmount, so each call fills one more slot than the
            // number drawn here.
            float puffAmount = Random.RandomInteger(0, 5);

            for (int i = 0; i <= puffAmount; i++)
                {
                int nextIndex = NextParticleIndex();
                // A result of -1 means no free slot, and that puff is dropped.
                if (nextIndex != -1)
                    {
                    // Add to particle:
                    myParticles[nextIndex].Position = myPosition;
                    myParticles[nextIndex].Angle = Random.RandomInteger(0, 360);
                    myParticles[nextIndex].Speed = .01f + Random.RandomFloat() / 30f;
                    // Faster puffs live longer; for example Speed 0.02 with RandomFloat() 0.4
                    // gives 0.5 + 0.1 + 0.1 = 0.7.
                    myParticles[nextIndex].Life = .5f + myParticles[nextIndex].Speed * 5f + Random.RandomFloat() / 4f;
                    // Pushes the puff out from the emit point, by 60 units when Speed is 0.02.
                    myParticles[nextIndex].MoveForward(myParticles[nextIndex].Speed * 3000f);
                    myParticles[nextIndex].Color = color;
                    myParticles[nextIndex].Scale = 1f + Random.RandomFloat() * 2f;
                    }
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
                    if (myParticles[i].Life > .5f)
                        {
                        // Above 0.5 life drains at Speed/3 per update; if this step crosses 0.5,
                        // the slower rate below also applies in the same update.
                        myParticles[i].Life -= (myParticles[i].Speed / 3f);
                        }
                    if (myParticles[i].Life <= .5f)
                        {
                        myParticles[i].Life -= (myParticles[i].Speed / 7f);
                        }

                    // Check:
                    if (myParticles[i].Life < 0f)
                        myParticles[i].Life = 0f;
                    }

                // Particles with life above 1 keep the alpha they were emitted with until they
                // decay into this range.
                if ((myParticles[i].Life > 0f) && (myParticles[i].Life <= 1f))
                    {
                    // Calculate sine:
                    Color theColor = myParticles[i].Color;
                    // sin(life·π) peaks at life 0.5, so a puff fades in and then out; at life 0.25
                    // alpha is about 180.
                    float sineVal = (255f * MathHelper.Clamp((float)Math.Sin(myParticles[i].Life * Math.PI), 0, 1f));
                    myParticles[i].Color = new Color(theColor.R, theColor.G, theColor.B, (byte)sineVal);

                    // Add smoke rotation:
                    myParticles[i].Angle += .1f;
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
