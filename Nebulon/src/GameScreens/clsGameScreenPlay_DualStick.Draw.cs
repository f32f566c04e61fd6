/*
 * Renders one frame of the dual-stick play screen in three passes, each into its own render target
 * with additive sprite blending. Clouds, a particle system and a pulsing grid go into the
 * background target. Vortex sprites and two particle systems go into the refraction target, after
 * which the refraction post-process is applied and its output becomes the base image of the main
 * target. Ship, shots, pickups, enemies, particles, messages and the HUD are then drawn over it in
 * one sprite batch. Many sprites are shared between entities, so each use sets its own position,
 * angle, scale and colour. Draw also updates combatRank, RankAlpha and myScoreText and plays a
 * sound on a rank change.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Sprites;
using AnarchyEngine.Core.Camera;
using AnarchyEngine.Core.Particles;
using AnarchyEngine.Core.PostProcess;
using Microsoft.Xna.Framework.GamerServices;
using Random = AnarchyEngine.Core.Helpers.Random;
#endregion

namespace Nebulon.GameScreens
{
    #region clsGameScreenPlay
    /// <summary>
    /// 2D GameScreenPlay
    /// </summary>
    public partial class clsGameScreenPlay_DualStick : clsGameScreen2D, iGameScreenPlay_DualStick
    {
        #region Draw
        /// <summary>
        /// Draw
        /// </summary>
        /// <param name="gameTime">gameTime</param>
        public override void Draw(
            GameTime gameTime)
        {
            // The background pass starts here; everything up to the matching End at 58 goes into
            // myRT_Background.
            myRT_Background.Begin();

            // Clearing colour and depth to black matters because blending is additive: any colour
            // left in the target would be added to this frame's sprites.
            objGame.GraphicsDevice.Clear(
                ClearOptions.DepthBuffer | ClearOptions.Target,
                Color.Black, 1.0f, 0);

            // Additive blending sums the colours of overlapping sprites, so layers brighten each
            // other and black adds nothing.
            objGame.SpriteBatch.Begin(SpriteBlendMode.Additive);

            myClouds.Draw(gameTime);
            
            myPS_FS.Draw(gameTime);

            // The grid is GRIDSIZE by GRIDSIZE cells, 64 pixels apart, all drawn with the one
            // spGrid sprite moved from cell to cell.
            for (int x = 0; x < GRIDSIZE; x++)
            {
                for (int y = 0; y < GRIDSIZE; y++)
                {
                    spGrid.Position = new Vector2(x * 64, y * 64);
                    // Alpha is the modulator result divided by 10 plus 0.05. Adding x * y to the
                    // time shifts each cell's phase, so cells pulse out of step; every cell in row
                    // 0 or column 0 has a product of 0 and pulses in step with the rest of that
                    // set.
                    spGrid.Color = new Color(1f, 1f, 1f, ((Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + (x * y), 3.0f) / 10.0f) + 0.05f));
                    spGrid.Draw(gameTime);
                }
            }

            objGame.SpriteBatch.End();

            myRT_Background.End();

            // The refraction pass draws the shapes that feed myPP_Refract into myRT_Refract.
            myRT_Refract.Begin();

            objGame.GraphicsDevice.Clear(
                ClearOptions.DepthBuffer | ClearOptions.Target,
                Color.Black, 1.0f, 0);

            objGame.SpriteBatch.Begin(SpriteBlendMode.Additive);

            // Only vortex enemies are drawn into the refraction target. Each of the two vortex
            // sprites is drawn twelve times at full white, and with additive blending the copies
            // stack their brightness.
            for (int i = 0; i < myEnemies.Count; i++)
            {
                if (myEnemies[i].enemyType == enEnemyType.Vortex)
                {
                    // A vortex grows during its first second, holds until 2 and shrinks between
                    // 2 and 3 seconds. For example, lifeTimer 0.5 gives A=1.0 and B=0.5, and
                    // lifeTimer 2.5 gives the same.
                    if (myEnemies[i].lifeTimer < 2.0f)
                    {
                        spVortexA.Scale = Math.Min(myEnemies[i].lifeTimer, 1.0f) * 2.0f;
                        spVortexB.Scale = Math.Min(myEnemies[i].lifeTimer, 1.0f);
                    }
                    if (myEnemies[i].lifeTimer >= 2.0f)
                    {
                        spVortexA.Scale = (3.0f - myEnemies[i].lifeTimer) * 2.0f;
                        spVortexB.Scale = (3.0f - myEnemies[i].lifeTimer);
                    }

                    // Layer A turns with the enemy's own angle.
                    spVortexA.Angle = myEnemies[i].object2D.Angle;
                    spVortexA.Position = myEnemies[i].object2D.Position;
                    spVortexA.Color = Color.White;
                    spVortexA.Draw(gameTime);
                    spVortexA.Draw(gameTime);
                    spVortexA.Draw(gameTime);
                    spVortexA.Draw(gameTime);
                    spVortexA.Draw(gameTime);
                    spVortexA.Draw(gameTime);
                    spVortexA.Draw(gameTime);
                    spVortexA.Draw(gameTime);
                    spVortexA.Draw(gameTime);
                    spVortexA.Draw(gameTime);
                    spVortexA.Draw(gameTime);
                    spVortexA.Draw(gameTime);

                    // Layer B uses secondAngle, a separate angle from layer A's, so the two layers
                    // can rotate independently.
                    spVortexB.Angle = myEnemies[i].secondAngle;
                    spVortexB.Position = myEnemies[i].object2D.Position;
                    spVortexB.Color = Color.White;
                    spVortexB.Draw(gameTime);
                    spVortexB.Draw(gameTime);
                    spVortexB.Draw(gameTime);
                    spVortexB.Draw(gameTime);
                    spVortexB.Draw(gameTime);
                    spVortexB.Draw(gameTime);
                    spVortexB.Draw(gameTime);
                    spVortexB.Draw(gameTime);
                    spVortexB.Draw(gameTime);
                    spVortexB.Draw(gameTime);
                    spVortexB.Draw(gameTime);
                    spVortexB.Draw(gameTime);
                }
            }

            // These particle systems are drawn into the refraction target as well, after the
            // vortices.
            myPS_R.Draw(gameTime);
            myPS_TRAIL.Draw(gameTime);

            // Cosine and sine of the same angle place spRefract on a circle of radius 100 around
            // (400, 300); Y is subtracted, so a positive angle moves it up the screen. The angle
            // is the modulator output times pi.
            spRefract.Position = new Vector2(
                400.0f + (float)Math.Cos(Modulator.ModulatePlusMinus(gameTime.TotalGameTime.TotalSeconds, 0.1f) * MathHelper.Pi) * 100,
                300.0f - (float)Math.Sin(Modulator.ModulatePlusMinus(gameTime.TotalGameTime.TotalSeconds, 0.1f) * MathHelper.Pi) * 100);
            // The sprite turns by a further 0.1 on every frame that draws.
            spRefract.TurnLeft(0.1f);

            objGame.SpriteBatch.End();
            
            myRT_Refract.End();

            // Parameters are set from gameTime before Apply, so the effect runs with this frame's
            // values.
            myPP_Refract.SetParameters(gameTime);
            myPP_Refract.Apply();

            // The main pass: everything from here to the End at 683 goes into myRenderTarget
            // through a single sprite batch.
            myRenderTarget.Begin();

            objGame.GraphicsDevice.Clear(
                ClearOptions.DepthBuffer | ClearOptions.Target,
                Color.Black, 1.0f, 0);

            objGame.SpriteBatch.Begin(SpriteBlendMode.Additive);
            // The post-processed refraction image is laid down first at the top-left corner, so
            // every later sprite is added on top of it.
            objGame.SpriteBatch.Draw(myPP_Refract.OutPut.OutPut, new Vector2(0, 0), Color.White);
            myDust.Draw(gameTime);

            // The player is drawn only while not in a death countdown and with lives left. The
            // glow is hidden while immuneTimeOut is above zero.
            if (deathTimeOut == 0 && lives != 0)
            {
                spShip.Draw(gameTime);
                if (immuneTimeOut <= 0)
                {
                    spShipGlow.Draw(gameTime);
                }
                // Each shield segment is bright at alpha 0.1 once shieldPower reaches its number
                // and faint at 0.025 otherwise; for example shieldPower 2 lights segments 1 and 2
                // and leaves 3 and 4 faint.
                spShield1.Color = new Color(1, 1, 1, shieldPower >= 1 ? 0.1f : 0.025f);
                spShield2.Color = new Color(1, 1, 1, shieldPower >= 2 ? 0.1f : 0.025f);
                spShield3.Color = new Color(1, 1, 1, shieldPower >= 3 ? 0.1f : 0.025f);
                spShield4.Color = new Color(1, 1, 1, shieldPower >= 4 ? 0.1f : 0.025f);
                spShield1.Draw(gameTime);
                spShield2.Draw(gameTime);
                spShield3.Draw(gameTime);
                spShield4.Draw(gameTime);
            }

            if (bLaserActive)
            {
                spLaser.Draw(gameTime);

                // The laser glow gets a new random alpha each frame, which makes it flicker.
                spLaserGlow.Color = new Color(1, 0, 0, Random.RandomFloat());
                spLaserGlow.Draw(gameTime);
            }

            // Shot and Spread projectiles share the same sprite pair; Missile has its own pair. A
            // projectile of any other type gets no sprite here.
            for (int i = 0; i < myProjectiles.Count; i++)
            {
                if (myProjectiles[i].projectileType == enProjectileType.Shot)
                {
                    spWeapon_Shot.Angle = myProjectiles[i].object2D.Angle;
                    spWeapon_Shot.Position = myProjectiles[i].object2D.Position;
                    spWeapon_Shot.Draw(gameTime);
                    spWeapon_ShotGlow.Angle = myProjectiles[i].object2D.Angle;
                    spWeapon_ShotGlow.Position = myProjectiles[i].object2D.Position;
                    spWeapon_ShotGlow.Draw(gameTime);
                }
                if (myProjectiles[i].projectileType == enProjectileType.Spread)
                {
                    spWeapon_Shot.Angle = myProjectiles[i].object2D.Angle;
                    spWeapon_Shot.Position = myProjectiles[i].object2D.Position;
                    spWeapon_Shot.Draw(gameTime);
                    spWeapon_ShotGlow.Angle = myProjectiles[i].object2D.Angle;
                    spWeapon_ShotGlow.Position = myProjectiles[i].object2D.Position;
                    spWeapon_ShotGlow.Draw(gameTime);
                }
                if (myProjectiles[i].projectileType == enProjectileType.Missile)
                {
                    spMissile.Angle = myProjectiles[i].object2D.Angle;
                    spMissile.Position = myProjectiles[i].object2D.Position;
                    spMissile.Draw(gameTime);
                    spMissileGlow.Angle = myProjectiles[i].object2D.Angle;
                    spMissileGlow.Position = myProjectiles[i].object2D.Position;
                    spMissileGlow.Draw(gameTime);
                }
            }

            // Each pickup is drawn twice with the one spPKUP sprite: a large layer at scale 2 in
            // the type colour at a quarter of life as alpha, then a small core.
            for (int i = 0; i < myPickups.Count; i++)
            {
                spPKUP.Position = myPickups[i].pos;
                spPKUP.Angle = myPickups[i].angle;
                spPKUP.Scale = 2.0f;
                if (myPickups[i].pickUpType == enPickUpType.Primary)
                {
                    spPKUP.Color = new Color(1, 0, 0, myPickups[i].life * 0.25f);
                }
                if (myPickups[i].pickUpType == enPickUpType.Secondary)
                {
                    spPKUP.Color = new Color(1, 0, 1, myPickups[i].life * 0.25f);
                }
                if (myPickups[i].pickUpType == enPickUpType.EnergyBar)
                {
                    spPKUP.Color = new Color(0, 1, 0, myPickups[i].life * 0.25f);
                }
                spPKUP.Draw(gameTime);

                // The core turns the opposite way from the outer layer, at a quarter of its scale
                // and with full life as alpha; life 1 gives 0.25 outside and 1.0 inside.
                spPKUP.Angle = Angles.WrapAngle(myPickups[i].angle * -1.0f);
                spPKUP.Scale = 0.5f;
                if (myPickups[i].pickUpType == enPickUpType.Primary)
                {
                    spPKUP.Color = new Color(1, 1, 0, myPickups[i].life * 1.0f);
                }
                if (myPickups[i].pickUpType == enPickUpType.Secondary)
                {
                    spPKUP.Color = new Color(1, 0.75f, 1, myPickups[i].life * 1.0f);
                }
                if (myPickups[i].pickUpType == enPickUpType.EnergyBar)
                {
                    spPKUP.Color = new Color(0.75f, 1f, 0.75f, myPickups[i].life * 1.0f);
                }
                spPKUP.Draw(gameTime);

            }

            for (int i = 0; i < myEnemies.Count; i++)
            {
                if (myEnemies[i].enemyType == enEnemyType.NMEShip)
                {
                    // Enemy ships borrow the player's spShip sprite, so its angle and position are
                    // saved and put back. Later code reads them: the reticule at 420, the lives
                    // icons and the rank pop-up position at 636.
                    float _fAngle = spShip.Angle;
                    Vector2 _vPos = spShip.Position;
                    spShip.Angle = myEnemies[i].object2D.Angle;
                    spShip.Position = myEnemies[i].object2D.Position;
                    spShip.Draw(gameTime);
                    spShip.Angle = _fAngle;
                    spShip.Position = _vPos;
                    // glowOffSet shifts each enemy's pulse phase so enemies of one type do not
                    // glow in step. Alpha is 0.5 plus half the modulator result.
                    spShipGlow.Color = new Color(0, 0, 1, 0.5f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + myEnemies[i].glowOffSet, 3.0f) * 0.5f);
                    spShipGlow.Angle = myEnemies[i].object2D.Angle;
                    spShipGlow.Position = myEnemies[i].object2D.Position;
                    spShipGlow.Draw(gameTime);
                }
                if (myEnemies[i].enemyType == enEnemyType.Snake)
                {
                    // The scales are reset to 1 for the head because the tail loop below leaves
                    // both sprites shrunk from the previous snake.
                    spNME_G.Scale = 1.0f;
                    spNME_GGlow.Scale = 1.0f;
                    spNME_G.Angle = myEnemies[i].object2D.Angle;
                    spNME_G.Position = myEnemies[i].object2D.Position;
                    spNME_G.Draw(gameTime);
                    spNME_GGlow.Color = new Color(0, 0, 1, 0.5f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + myEnemies[i].glowOffSet, 3.0f) * 0.5f);
                    spNME_GGlow.Angle = myEnemies[i].object2D.Angle;
                    spNME_GGlow.Position = myEnemies[i].object2D.Position;
                    spNME_GGlow.Draw(gameTime);

                    for (int y = 0; y < myEnemies[i].tail.Count; y++)
                    {
                        // Each tail segment shrinks by 0.03 per index, so segment 10 is drawn at
                        // scale 0.7.
                        spNME_G.Scale = 1.0f - (0.03f * y);
                        spNME_GGlow.Scale = 1.0f - (0.03f * y);
                        // Segment 0 faces the head and every later segment faces the segment
                        // before it, so the tail bends along its path.
                        float _fAngle = (y == 0) ? Angles.AngleToTarget(myEnemies[i].tail[y], myEnemies[i].object2D.Position) : Angles.AngleToTarget(myEnemies[i].tail[y], myEnemies[i].tail[y - 1]);
                        spNME_G.Angle = _fAngle;
                        spNME_G.Position = myEnemies[i].tail[y];
                        spNME_G.Draw(gameTime);
                        // Tail glow is darker blue and half as strong as the head glow: 0.25 plus
                        // a quarter of the modulator result.
                        spNME_GGlow.Color = new Color(0, 0, 0.75f, 0.25f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + myEnemies[i].glowOffSet, 3.0f) * 0.25f);
                        spNME_GGlow.Angle = _fAngle;
                        spNME_GGlow.Position = myEnemies[i].tail[y];
                        spNME_GGlow.Draw(gameTime);
                    }
                }
                if (myEnemies[i].enemyType == enEnemyType.Vortex)
                {
                    // In the main pass the vortex uses the same scale curve as in the refraction
                    // pass, but each layer is drawn once at half alpha.
                    if (myEnemies[i].lifeTimer < 2.0f)
                    {
                        spVortexA.Scale = Math.Min(myEnemies[i].lifeTimer, 1.0f) * 2.0f;
                        spVortexB.Scale = Math.Min(myEnemies[i].lifeTimer, 1.0f);
                    }
                    if (myEnemies[i].lifeTimer >= 2.0f)
                    {
                        spVortexA.Scale = (3.0f - myEnemies[i].lifeTimer) * 2.0f;
                        spVortexB.Scale = (3.0f - myEnemies[i].lifeTimer);
                    }

                    spVortexA.Angle = myEnemies[i].object2D.Angle;
                    spVortexA.Position = myEnemies[i].object2D.Position;
                    spVortexA.Color = new Color(1, 1, 1, 0.5f);
                    spVortexA.Draw(gameTime);

                    spVortexB.Angle = myEnemies[i].secondAngle;
                    spVortexB.Position = myEnemies[i].object2D.Position;
                    spVortexB.Color = new Color(1, 1, 1, 0.5f);
                    spVortexB.Draw(gameTime);
                }
                if (myEnemies[i].enemyType == enEnemyType.Egg)
                {
                    // The egg sprite spNME_A is also reused by the bomb icons at 480, which save
                    // and restore its settings around their draws.
                    spNME_A.Angle = myEnemies[i].object2D.Angle;
                    spNME_A.Position = myEnemies[i].object2D.Position;
                    spNME_A.Draw(gameTime);
                    spNME_AGlow.Color = new Color(0, 0, 1, 0.5f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + myEnemies[i].glowOffSet, 3.0f) * 0.5f);
                    spNME_AGlow.Angle = myEnemies[i].object2D.Angle;
                    spNME_AGlow.Position = myEnemies[i].object2D.Position;
                    spNME_AGlow.Draw(gameTime);
                }
                if (myEnemies[i].enemyType == enEnemyType.Swarmer)
                {
                    spNME_F.Angle = myEnemies[i].object2D.Angle;
                    spNME_F.Position = myEnemies[i].object2D.Position;
                    spNME_F.Draw(gameTime);
                    spNME_FGlow.Color = new Color(0, 1, 0, 0.5f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + myEnemies[i].glowOffSet, 3.0f) * 0.5f);
                    spNME_FGlow.Angle = myEnemies[i].object2D.Angle;
                    spNME_FGlow.Position = myEnemies[i].object2D.Position;
                    spNME_FGlow.Draw(gameTime);
                }
                if (myEnemies[i].enemyType == enEnemyType.Drone)
                {
                    spNME_B.Angle = myEnemies[i].object2D.Angle;
                    spNME_B.Position = myEnemies[i].object2D.Position;
                    spNME_B.Draw(gameTime);
                    spNME_BGlow.Color = new Color(1, 0, 0, 0.5f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + myEnemies[i].glowOffSet, 3.0f) * 0.5f);
                    spNME_BGlow.Angle = myEnemies[i].object2D.Angle;
                    spNME_BGlow.Position = myEnemies[i].object2D.Position;
                    spNME_BGlow.Draw(gameTime);
                }
                if (myEnemies[i].enemyType == enEnemyType.Stealer)
                {
                    spNME_C.Angle = myEnemies[i].object2D.Angle;
                    spNME_C.Position = myEnemies[i].object2D.Position;
                    spNME_C.Draw(gameTime);
                    spNME_CGlow.Color = new Color(1, 0, 1, 0.5f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + myEnemies[i].glowOffSet, 3.0f) * 0.5f);
                    spNME_CGlow.Angle = myEnemies[i].object2D.Angle;
                    spNME_CGlow.Position = myEnemies[i].object2D.Position;
                    spNME_CGlow.Draw(gameTime);
                }
                if (myEnemies[i].enemyType == enEnemyType.Queen)
                {
                    spNME_D.Angle = myEnemies[i].object2D.Angle;
                    spNME_D.Position = myEnemies[i].object2D.Position;
                    spNME_D.Draw(gameTime);
                    spNME_DGlow.Color = new Color(0, 1, 1, 0.5f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + myEnemies[i].glowOffSet, 3.0f) * 0.5f);
                    spNME_DGlow.Angle = myEnemies[i].object2D.Angle;
                    spNME_DGlow.Position = myEnemies[i].object2D.Position;
                    spNME_DGlow.Draw(gameTime);
                }
                if (myEnemies[i].enemyType == enEnemyType.King)
                {
                    spNME_E.Angle = myEnemies[i].object2D.Angle;
                    spNME_E.Position = myEnemies[i].object2D.Position;
                    spNME_E.Draw(gameTime);
                    spNME_EGlow.Color = new Color(1, 0, 0, 0.5f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + myEnemies[i].glowOffSet, 3.0f) * 0.5f);
                    spNME_EGlow.Angle = myEnemies[i].object2D.Angle;
                    spNME_EGlow.Position = myEnemies[i].object2D.Position;
                    spNME_EGlow.Draw(gameTime);
                }
            }

            // These particle systems are drawn after all enemies, so their particles are added
            // over the enemy sprites.
            myPS_F.Draw(gameTime);
            myPS_SPWN.Draw(gameTime);
            myPS_WD.Draw(gameTime);
            myPS_BLASTER.Draw(gameTime);
            myPS_SPREAD.Draw(gameTime);
            myPS_LASER.Draw(gameTime);
            myPS_MISSILE.Draw(gameTime);

            // A positive deathTimeOut shows GET READY while lives remain and GAME OVER when none
            // are left.
            if (deathTimeOut > 0)
            {
                if (lives > 0)
                {
                    if (deathTimeOut < 1.0f)
                    {
                        spGetReady.Scale = 1.0f + (1.0f - deathTimeOut) * 2.0f;
                        spGetReady.Scale = 1.0f;
                    }
                    else spGetReady.Scale = 1.0f;
                    // The text shows only in the last 3 seconds of the timer. The glow alpha is
                    // the timer minus 2, so it is visible only while the timer is above 2; for
                    // example 2.5 gives 0.5. The base text stays fully opaque until the last
                    // second and then fades with the timer.
                    if (deathTimeOut < 3.0f)
                    {
                        spGetReadyGlow.Color = new Color(1, 1, 1, deathTimeOut - 2.0f);
                        spGetReady.Color = new Color(1, 1, 1, deathTimeOut < 1.0f ? deathTimeOut : 1.0f);
                        spGetReady.Draw(gameTime);
                        spGetReadyGlow.Draw(gameTime);
                    }
                }
                else
                {
                    if (deathTimeOut < 1.0f)
                    {
                        spGameOver.Scale = 1.0f + (1.0f - deathTimeOut) * 2.0f;
                        spGameOver.Scale = 1.0f;
                    }
                    else spGameOver.Scale = 1.0f;
                    // GAME OVER keeps its base alpha at 1; only its glow follows the timer.
                    if (deathTimeOut < 3.0f)
                    {
                        spGameOverGlow.Color = new Color(1, 1, 1, deathTimeOut - 2.0f);
                        spGameOver.Color = new Color(1, 1, 1, 1.0f);
                        spGameOver.Draw(gameTime);
                        spGameOverGlow.Draw(gameTime);
                    }
                }
            }

            // Once the game-over countdown has run out, the return hint is centred 25 pixels below
            // the GAME OVER sprite, and the sprite keeps being drawn with whatever colour it was
            // last given.
            if (lives == 0 && deathTimeOut == 0)
            {
                objGame.SpriteBatch.DrawString(sfRankFont, "Press BACK to return to title screen",
                        new Vector2((objGame.GraphicsDevice.Viewport.Width / 2.0f) - (sfRankFont.MeasureString("Press BACK to return to title screen").X / 2.0f),
                            spGameOver.Position.Y + 25),
                        Color.Gray);
                spGameOver.Draw(gameTime);
            }

            // The reticule sits 64 pixels from the ship's screen position along the right stick.
            // Stick Y is negated because the stick reports up as positive while screen Y grows
            // downward. With the stick at rest the reticule keeps its last position.
            if (objGame.Controller.StickVelocityRight > 0)
            {
                Vector2 _vPos = myCamera.ScreenPosition(spShip);
                _vPos.X += objGame.Controller.newGamePadState.ThumbSticks.Right.X * 64;
                _vPos.Y += objGame.Controller.newGamePadState.ThumbSticks.Right.Y * -64;
                spReticule.Position = _vPos;
            }

            // The message shows while messageTimeOut is between 0 and 3 and a message type is set.
            if (messageTimeOut < 3.0f && messageTimeOut > 0
                && messageType != enMessageText.none)
            {
                // The arrays are indexed by the enum value minus 1, so enum value 1 uses slot 0.
                clsSpriteStatic _spBase = spText[(int)messageType - 1];
                clsSpriteStatic _spGlow = spTextGlow[(int)messageType - 1];

                _spGlow.Color = new Color(1, 1, 1, messageTimeOut - 2.0f);
                _spBase.Color = new Color(1, 1, 1, messageTimeOut < 1.0f ? messageTimeOut : 1.0f);
                _spBase.Draw(gameTime);
                _spGlow.Draw(gameTime);

                if (messageType2 != enMessageText.none)
                {
                    _spBase = spText[(int)messageType2 - 1];
                    _spGlow = spTextGlow[(int)messageType2 - 1];

                    _spGlow.Color = new Color(1, 1, 1, messageTimeOut - 2.0f);
                    _spBase.Color = new Color(1, 1, 1, messageTimeOut < 1.0f ? messageTimeOut : 1.0f);
                    // The second message borrows the shared sprite 30 pixels lower, and the lines
                    // after the draws move it back. Without that restore, the shift would build up
                    // by 30 pixels on every frame that shows it.
                    _spBase.Position = new Vector2(_spBase.Position.X, _spBase.Position.Y + 30);
                    _spGlow.Position = new Vector2(_spGlow.Position.X, _spGlow.Position.Y + 30);
                    _spBase.Draw(gameTime);
                    _spGlow.Draw(gameTime);
                    _spBase.Position = new Vector2(_spBase.Position.X, _spBase.Position.Y - 30);
                    _spGlow.Position = new Vector2(_spGlow.Position.X, _spGlow.Position.Y - 30);
                }
            }

            for (int i = 0; i < myScoreText.Count; i++)
            {
                // A temporary object carries the world position so the camera can turn it into a
                // screen position. Half the string width is then subtracted to centre the text,
                // and timeOut is used as its alpha.
                clsObject2D _object2D = new clsObject2D();
                _object2D.Position = myScoreText[i].position;
                Vector2 _vScrPos = myCamera.ScreenPosition(_object2D);
                _vScrPos.X -= objGame.SpriteFont.MeasureString(
                        myScoreText[i].score).X * 0.5f;
                objGame.SpriteBatch.DrawString(objGame.SpriteFont,
                        myScoreText[i].score, _vScrPos, new Color(1, 1, 1,
                            myScoreText[i].timeOut));
            }

            // One icon is drawn for each life beyond the current one, right to left from the
            // title-safe right edge in 32-pixel steps; for example 3 lives give icons at Right and
            // Right - 32. GRIDSIZE is used here as a pixel offset from the top.
            for (int i = 0; i < lives - 1; i++)
            {
                Vector2 _pos = spShip.Position;
                float _angle = spShip.Angle;
                spShip.Angle = 270;
                spShip.Position = new Vector2(
                    objGame.GraphicsDevice.Viewport.TitleSafeArea.Right - (32 * i),
                    objGame.GraphicsDevice.Viewport.TitleSafeArea.Top + GRIDSIZE);
                // The camera is cleared only for this draw and put back, along with the saved
                // angle and position, so the shared ship sprite is left as the play code expects.
                spShip.Camera = null;
                spShip.Draw(gameTime);
                spShip.Position = _pos;
                spShip.Angle = _angle;
                spShip.Camera = myCamera;
            }

            // Bombs reuse the egg enemy sprite at quarter alpha, in a row 32 pixels below the
            // lives icons. Its colour is saved as well as its angle, position and camera, because
            // the egg draw at 305 never sets its colour.
            for (int i = 0; i < bombCount; i++)
            {
                Vector2 _pos = spNME_A.Position;
                float _angle = spNME_A.Angle;
                Color _color = spNME_A.Color;
                spNME_A.Angle = 270;
                spNME_A.Position = new Vector2(
                    objGame.GraphicsDevice.Viewport.TitleSafeArea.Right - (32 * i),
                    objGame.GraphicsDevice.Viewport.TitleSafeArea.Top + 32 + GRIDSIZE);
                spNME_A.Camera = null;
                spNME_A.Color = new Color(1, 1, 1, 0.25f);
                spNME_A.Draw(gameTime);
                spNME_A.Position = _pos;
                spNME_A.Angle = _angle;
                spNME_A.Color = _color;
                spNME_A.Camera = myCamera;
            }

            // The energy bar is centred horizontally; its row i_y is also the base for the rank
            // name below it.
            int i_cx = objGame.GraphicsDevice.Viewport.Width / 2;
            int i_y = objGame.GraphicsDevice.Viewport.TitleSafeArea.Top + GRIDSIZE;

            spNRG.Color = new Color(1, 1, 1, 0.25f);
            // The energy frame has one mirrored pair of 4-pixel segments per 4 units of maximum
            // energy, spreading out from the screen centre.
            for (int i = 0; i < weaponNRGMAX / 4.0f; i++)
            {
                // Pair i sits 4 * (i + 1) pixels either side of centre, so with weaponNRGMAX 100
                // the 25 pairs reach 100 pixels each way.
                spNRG.Position = new Vector2(i_cx - ((i + 1) * 4), i_y);
                spNRG.Draw(gameTime);
                spNRG.Position = new Vector2(i_cx + ((i + 1) * 4), i_y);
                spNRG.Draw(gameTime);
            }

            // Energy above half the maximum fills green, above a quarter yellow, and red
            // otherwise; with a maximum of 100, 60 is green, 30 yellow and 20 red.
            if (weaponNRG > weaponNRGMAX / 2)
            {
                spNRG_Glow.Color = new Color(0, 1, 0, 0.75f);

            }
            else if (weaponNRG > weaponNRGMAX / 4)
            {
                spNRG_Glow.Color = new Color(1, 1, 0, 0.75f);

            }
            else
            {
                spNRG_Glow.Color = new Color(1, 0, 0, 0.75f);
            }
            // The filled pairs follow current energy in the same 4-unit steps.
            for (int i = 0; i < (int)weaponNRG / 4.0f; i++)
            {
                spNRG_Glow.Position = new Vector2(i_cx - ((i + 1) * 4), i_y);
                spNRG_Glow.Draw(gameTime);
                spNRG_Glow.Position = new Vector2(i_cx + ((i + 1) * 4), i_y);
                spNRG_Glow.Draw(gameTime);
            }

            // The primary power bar shows only while PrimaryMaxed() is false.
            if (!PrimaryMaxed())
            {
                // Powerbar
                int x = objGame.GraphicsDevice.Viewport.Width / 2 - 80;
                int y = objGame.GraphicsDevice.Viewport.TitleSafeArea.Bottom - GRIDSIZE;
                // Fifteen slots, 10 pixels apart, with an extra 5-pixel gap after every fifth
                // slot. With a 1280-pixel viewport the groups start at 560, 615 and 670.
                for (int i = 0; i < 15; i++)
                {
                    spPowerBar.Position = new Vector2(x, y);
                    spPowerBar.Draw(gameTime);
                    x += 10;
                    if (i == 4 || i == 9 || i == 14)
                    {
                        x += 5;
                    }
                }

                Color _color = Color.Red;
                // An upgrade is ready when the pickup count reaches a tier's threshold (5, 10 or
                // 15 for primary weapons 0, 1 and 2) and that weapon's power is below 3. The
                // filled slots then pulse and the X button prompt is shown.
                if ((pickUpCountPrimary >= 15 && primaryWeapons[2].power < 3) ||
                    (pickUpCountPrimary >= 10 && primaryWeapons[1].power < 3) ||
                    (pickUpCountPrimary >= 5 && primaryWeapons[0].power < 3))
                {
                    _color = new Color(1, 0, 0, 0.25f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds, 5f) * 0.75f);

                    Vector2 _vPos = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2,
                        objGame.GraphicsDevice.Viewport.TitleSafeArea.Bottom - 48);

                    spButtonX.Color = new Color(1, 1, 1, 0.25f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds, 5f) * 0.75f);
                    spButtonX.Position = _vPos;
                    spButtonX.Draw(gameTime);
                }

                spPowerBarGlow.Color = _color;
                x = objGame.GraphicsDevice.Viewport.Width / 2 - 80;
                // Filled slots follow pickUpCountPrimary with the same spacing as the empty frame
                // above.
                for (int i = 0; i < pickUpCountPrimary; i++)
                {
                    spPowerBarGlow.Position = new Vector2(x, y);
                    spPowerBarGlow.Draw(gameTime);
                    x += 10;
                    if (i == 4 || i == 9 || i == 14)
                    {
                        x += 5;
                    }
                }
            }

            // The support bar has five slots on the title-safe bottom edge, centred by starting 25
            // pixels left of centre.
            if (!SecondaryMaxed())
            {
                // Powerbar
                int x2 = objGame.GraphicsDevice.Viewport.Width / 2 - 25;
                int y2 = objGame.GraphicsDevice.Viewport.TitleSafeArea.Bottom;
                for (int i = 0; i < 5; i++)
                {
                    spPowerBar.Position = new Vector2(x2, y2);
                    spPowerBar.Draw(gameTime);
                    x2 += 10;
                    if (i == 4 || i == 9 || i == 14)
                    {
                        x2 += 5;
                    }
                }

                Color _color = Color.Purple;
                // Only the first support weapon has an upgrade tier; at 5 pickups with power below
                // 3 the bar pulses purple and the Y button prompt is shown.
                if ((pickUpCountSupport >= 5 && supportWeapons[0].power < 3))
                {
                    _color = new Color(1, 0, 1, 0.25f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds, 5f) * 0.75f);

                    Vector2 _vPos = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2,
                        objGame.GraphicsDevice.Viewport.TitleSafeArea.Bottom - 48);

                    spButtonY.Color = new Color(1, 1, 1, 0.25f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds, 5f) * 0.75f);
                    spButtonY.Position = _vPos;
                    spButtonY.Draw(gameTime);
                }

                spPowerBarGlow.Color = _color;
                x2 = objGame.GraphicsDevice.Viewport.Width / 2 - 25;
                for (int i = 0; i < pickUpCountSupport; i++)
                {
                    spPowerBarGlow.Position = new Vector2(x2, y2);
                    spPowerBarGlow.Draw(gameTime);
                    x2 += 10;
                    if (i == 4 || i == 9 || i == 14)
                    {
                        x2 += 5;
                    }
                }
            }

            // The score is zero-padded to seven digits, so 1234 shows as 0001234; longer scores
            // are shown in full.
            string _strPad = score.ToString().PadLeft(7, '0');
            Vector2 _vPos2 = new Vector2(objGame.GraphicsDevice.Viewport.TitleSafeArea.Left, objGame.GraphicsDevice.Viewport.TitleSafeArea.Top);
            // The rank is (RankCalculator - 8) / 2 truncated to an int and cast to the enum; for
            // example 12 gives rank value 2 and 9 gives (int)0.5, which is 0. Values above
            // Nebulon_Addict are held at Nebulon_Addict.
            enCombatRank enRank = (enCombatRank)((int)((RankCalculator - 4 - 4) / 2.0f));
            if (enRank > enCombatRank.Nebulon_Addict) { enRank = enCombatRank.Nebulon_Addict; }
            // The change is found by comparing with the stored combatRank, and the assignment
            // after this block stores the new rank. So the sound, the full-alpha flash and the
            // pop-up fire once per change, even though this happens inside Draw.
            if (enRank != combatRank)
            {
                objGame.PlaySound("weapon_upgrade");
                RankAlpha = 1.0f;
                // A higher rank adds a promotion pop-up and a lower one a demotion pop-up, 25
                // pixels above the ship, with underscores in the rank name replaced by spaces.
                if (enRank > combatRank)
                {
                    myScoreText.Add(new stScoreText(
                            new Vector2(spShip.Position.X, spShip.Position.Y - 25.0f),
                            "Promotion: " + enRank.ToString().Replace("_", " ")));
                }
                else
                {
                    myScoreText.Add(new stScoreText(
                            new Vector2(spShip.Position.X, spShip.Position.Y - 25.0f),
                            "You are being demoted: " + enRank.ToString().Replace("_", " ")));
                }
            }
            combatRank = enRank;
            string rankName = enRank.ToString().Replace("_", " ");
            // The rank name is centred one GRIDSIZE below the energy bar row. RankAlpha is set to
            // 1 on a rank change, and nothing in this method lowers it.
            objGame.SpriteBatch.DrawString(sfRankFont, rankName, new Vector2((objGame.GraphicsDevice.Viewport.Width / 2) - (sfRankFont.MeasureString(rankName).X / 2.0f), i_y + GRIDSIZE), new Color(1, 1, 1, RankAlpha));

            objGame.SpriteBatch.DrawString(sfScoreFont, _strPad, _vPos2, new Color(1, 1, 1, 0.25f));
            _vPos2.Y += 25;
            objGame.SpriteBatch.DrawString(sfScoreFont, "X " + multiplier.ToString(), _vPos2, new Color(1, 1, 1, 0.25f));

            // The paused texts are placed relative to the first shield segment's Y position.
            if (myState == enGameScreenState.Paused)
            {
                objGame.SpriteBatch.DrawString(sfScoreFont,
                    "PAUSED", new Vector2((objGame.GraphicsDevice.Viewport.Width / 2) -
                        (sfScoreFont.MeasureString("PAUSED").X / 2.0f), spShield1.Position.Y + 50),
                    Color.Gray);
                objGame.SpriteBatch.DrawString(sfRankFont,
                    "PRESS START TO CONTINUE", new Vector2((objGame.GraphicsDevice.Viewport.Width / 2) -
                        (sfRankFont.MeasureString("PRESS START TO CONTINUE").X / 2.0f), spShield1.Position.Y + 80),
                    Color.Gray);
            }


            if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
            {
                // In trial mode the time left is 4 minutes minus demoTime; for example 1:30 used
                // shows 2:30. Seconds are formatted with two digits, so 5 shows as 05.
                TimeSpan _tsFSM = new TimeSpan(0, 4, 0);
                TimeSpan _tsDiff = _tsFSM - demoTime;
                string time = _tsDiff.Minutes.ToString() + ":" + _tsDiff.Seconds.ToString("00");

                objGame.SpriteBatch.DrawString(sfScoreFont, time,
                    new Vector2(
                        objGame.GraphicsDevice.Viewport.TitleSafeArea.Left,
                        objGame.GraphicsDevice.Viewport.TitleSafeArea.Bottom - sfScoreFont.LineSpacing),
                    Color.White);
            }

            // This ends the single batch opened at 141, so every main-pass draw must come before
            // it.
            objGame.SpriteBatch.End();

            myRenderTarget.End();
        }
        #endregion
    }
    #endregion
}
