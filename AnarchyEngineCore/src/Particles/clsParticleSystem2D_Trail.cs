/*
 * Runs a 2D trail effect. Emit starts at most one particle per update, and each live particle then
 * moves, fades and grows until its life runs out.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AnarchyEngine.Core.Textures;
using AnarchyEngine.Core.Helpers;

namespace AnarchyEngine.Core.Particles
{
    public class clsParticleSystem2D_Trail : clsParticleSystem2D
    {
        public override void Initialise()
        {
            this.myTexture = new clsTexture2D();
            this.myTexture.GameScreen = this.objGameScreen;
            // The texture is set before base.Initialise runs.
            this.myTexture.LoadContent(@"Core\Textures\Particles\trail");
            base.Initialise();
        }
        public override void Emit(Color color)
        {
            // Cap emitter
            if (this.myEmitTimeOut != 0)
                return;

            // Settimeout of emitter
            this.myEmitTimeOut = 1;            
            int index = this.NextParticleIndex();           
            // An index of -1 means no particle slot is available, and the emit is dropped.
            if (index != -1)
            {
                this.myParticles[index].Position = this.myPosition;
                // The random value is scaled by 360 to give an angle and divided by 5 to give a
                // speed.
                this.myParticles[index].Angle = Helpers.Random.RandomFloat() * 360f;
                this.myParticles[index].Life = 1f;
                this.myParticles[index].Speed = Helpers.Random.RandomFloat() / 5;
                this.myParticles[index].Color = color;
            }
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // The countdown runs after base.Update, which lets the next Emit go ahead.
            if (this.myEmitTimeOut > 0)
                this.myEmitTimeOut--;

            for (int i = 0; i <= this.myParticles.GetUpperBound(0); i++)
            {
                if (this.myParticles[i].Life > 0f)
                {
                    // Life falls from 1 to 0 over 400 updates, and clamping at 0 makes the
                    // particle count as dead for Update and Draw.
                    this.myParticles[i].Life -= 0.0025f;
                    if (this.myParticles[i].Life < 0f)
                        this.myParticles[i].Life = 0f;

                    // Movement
                    this.myParticles[i].MoveForward(this.myParticles[i].Speed);

                    // Alter color over life
                    this.myParticles[i].Color = new Color((byte)255, (byte)255, (byte)255, (byte)(255f * this.myParticles[i].Life));
                    // Scale grows from 0.5 at birth to 1.5 at death.
                    this.myParticles[i].Scale = 0.5f + (1f - this.myParticles[i].Life);
                }                
            }
        }
        public override void Draw(GameTime gameTime)
        {
            // Only particles with life above zero are drawn.
            for (int i = 0; i <= this.myParticles.GetUpperBound(0); i++)
            {
                if (this.myParticles[i].Life > 0f)
                {
                    this.myParticles[i].Draw(gameTime);
                }
            }
        }
    }
}
