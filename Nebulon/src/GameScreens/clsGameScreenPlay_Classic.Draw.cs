/*
 * Renders one frame of the classic play screen in stages. A background layer and a refraction
 * layer are each drawn to their own render target, the refraction post-process is applied, and its
 * output becomes the bottom layer of the main render target, with game objects and the HUD drawn
 * on top. Sprite objects are shared fields reused for many entities, so each draw sets position,
 * angle, scale or color first, and several sections save and restore a sprite's state afterwards.
 * Besides drawing, the method recomputes the combat rank every frame; when the rank changes it
 * plays a sound, resets RankAlpha and queues a score-text message. Each render target section
 * clears to black and wraps its draws in one additive SpriteBatch Begin/End pair.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Nebulon;
using AnarchyEngine.Core.Camera;
using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.PostProcess;
using AnarchyEngine.Core.Sprites;
using AnarchyEngine.Core.GameScreen;
using Random = AnarchyEngine.Core.Helpers.Random;

namespace Nebulon.GameScreens
{
    public partial class clsGameScreenPlay_Classic : clsGameScreen2D, iGameScreenPlay_Classic
    {
        /// <summary>
        /// The stages run in a fixed order. myRT_Background and myRT_Refract are filled first.
        /// myPP_Refract.Apply runs only after both are filled and before its OutPut is drawn into
        /// myRenderTarget, so moving Apply after the main pass would change what the main pass
        /// draws.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            #region Backgrounds PP_FS
            myRT_Background.Begin();

            // Clearing colour to black, depth to 1 and stencil to 0 starts the background empty
            // each frame; without it the additive draws below would build on whatever the target
            // already held.
            objGame.GraphicsDevice.Clear(ClearOptions.DepthBuffer | ClearOptions.Target, Color.Black, 1, 0);

            // With additive blending, overlapping clouds, particles and grid cells add their
            // colours, so overlaps only ever get brighter.
            objGame.SpriteBatch.Begin(SpriteBlendMode.Additive);
            myClouds.Draw(gameTime);
            myPS_FS.Draw(gameTime);

            // Lays out a GRIDSIZE by GRIDSIZE block of grid sprites 64 px apart from the origin;
            // for example, a GRIDSIZE of 10 puts the last cell at (576, 576).
            for (int x = 0; x < GRIDSIZE; x++)
            {
                for (int y = 0; y < GRIDSIZE; y++)
                {
                    spGrid.Position = new Vector2(x * 64, y * 64);
                    // Each cell's alpha is ModulatePlus over time shifted by x*y, divided by 10,
                    // plus a 0.05 floor, so cells pulse out of step. Every cell in row 0 and
                    // column 0 has x*y = 0, so that whole row and column pulse together.
                    spGrid.Color = new Color(1, 1, 1, (Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + (x*y), 3) / 10) + 0.05f);
                    spGrid.Draw(gameTime);
                }
            }
            objGame.SpriteBatch.End();

            myRT_Background.End();
            #endregion

            #region Vortexes - PP_REFRACT
            /*
             * You need to draw the vortexes on to a seperate RT ready to be used
             * in the post processor. 
             */

            myRT_Refract.Begin();

            // The refraction target is cleared to black, so only this frame's vortexes and
            // particles make up the layer the post-process reads.
            objGame.GraphicsDevice.Clear(ClearOptions.DepthBuffer | ClearOptions.Target, Color.Black, 1, 0);
            objGame.SpriteBatch.Begin(SpriteBlendMode.Additive);
            for (int i = 0; i < myEnemies.Count; i++)
            {
                if (myEnemies[i].enemyType == enEnemyType.Vortex)
                {
                    // Vortex scale grows while lifeTimer is between 0 and 1, holds until 2 and
                    // shrinks while it is between 2 and 3. For example, lifeTimer 0.5 gives A = 1
                    // and B = 0.5, and lifeTimer 2.5 gives the same.
                    if (myEnemies[i].lifeTimer < 2)
                    {
                        spVortexA.Scale = Math.Min(myEnemies[i].lifeTimer, 1) * 2;
                        spVortexB.Scale = Math.Min(myEnemies[i].lifeTimer, 1);
                    }
                    // At exactly 2 this branch gives A = (3 - 2) * 2 = 2 and B = 1, the same
                    // values the first branch holds from 1 up to 2, so the scale does not jump
                    // when switching branches.
                    if (myEnemies[i].lifeTimer >= 2)
                    {
                        spVortexA.Scale = (3 - myEnemies[i].lifeTimer) * 2;
                        spVortexB.Scale = (3 - myEnemies[i].lifeTimer);
                    }
                    spVortexA.Angle = myEnemies[i].object2D.Angle;
                    spVortexA.Position = myEnemies[i].object2D.Position;
                    spVortexA.Color = Color.White;
                    // Twelve identical additive draws stack the vortex's contribution in the
                    // refraction layer, making it far stronger than the single half-alpha draw of
                    // the same sprite in the enemy pass below.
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
                    // Layer B takes the enemy's secondAngle rather than the object's angle, so the
                    // two vortex layers can turn independently.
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
            // These particle systems are drawn inside the refraction pass, so they land in the
            // refraction layer rather than in the visible grid.
            myPS_R.Draw(gameTime);
            myPS_TRAIL.Draw(gameTime);
            // The sprite is positioned and turned here but never drawn in this pass.
            spRefract.Position = new Vector2(400 + (float)Math.Cos(Modulator.ModulatePlusMinus(gameTime.TotalGameTime.TotalSeconds, 0.1f) * MathHelper.Pi) * 100,
                                                300 - (float)Math.Sin(Modulator.ModulatePlusMinus(gameTime.TotalGameTime.TotalSeconds, 0.1f) * MathHelper.Pi) * 100);
            spRefract.TurnLeft(0.1f);

            objGame.SpriteBatch.End();

            myRT_Refract.End();
            #endregion

            #region Refraction
            myPP_Refract.SetParameters(gameTime); // set dynamic parameters here again as they may have changed since initialisation
            myPP_Refract.Apply();
            #endregion PP REFRACT
           
            #region PLAY_GRID
            myRenderTarget.Begin();

            // The main target is cleared the same way, so the frame is rebuilt from the refracted
            // image up.
            objGame.GraphicsDevice.Clear(ClearOptions.DepthBuffer | ClearOptions.Target, Color.Black, 1, 0);

            objGame.SpriteBatch.Begin(SpriteBlendMode.Additive);

            // The post-processed image is drawn at the origin with a white tint as the base layer.
            // Everything after this line, including the HUD, is drawn over it in the same batch.
            objGame.SpriteBatch.Draw(myPP_Refract.OutPut.OutPut, new Vector2(0, 0), Color.White);

            myDust.Draw(gameTime);

            #region Ship_Player
            // The player's ship, glow and shields are drawn only while no death timeout is running
            // and lives remain.
            if (deathTimeOut == 0 && lives != 0)
            {
                spShip.Draw(gameTime);
                // The ship glow is left out while immuneTimeOut is above zero.
                if (immuneTimeOut <= 0)
                {
                    spShipGlow.Draw(gameTime);
                }
                // Each of the four shield rings is bright (alpha 0.1) once shieldPower reaches its
                // number, and faint (0.025) otherwise; for example, a shieldPower of 2 lights
                // rings 1 and 2 and leaves 3 and 4 faint.
                spShield1.Color = new Color(1, 1, 1, (shieldPower >= 1) ? 0.1f : 0.025f);
                spShield2.Color = new Color(1, 1, 1, (shieldPower >= 2) ? 0.1f : 0.025f);
                spShield3.Color = new Color(1, 1, 1, (shieldPower >= 3) ? 0.1f : 0.025f);
                spShield4.Color = new Color(1, 1, 1, (shieldPower >= 4) ? 0.1f : 0.025f);

                spShield1.Draw(gameTime);
                spShield2.Draw(gameTime);
                spShield3.Draw(gameTime);
                spShield4.Draw(gameTime);
            }
            #endregion

            #region Laser
            if (bLaserActive)
            {
                spLaser.Draw(gameTime);
                // A fresh random alpha each frame makes the red laser glow flicker.
                spLaserGlow.Color = new Color(1, 0, 0, Random.RandomFloat());
                spLaserGlow.Draw(gameTime);
            }
            #endregion

            #region Projectiles
            for (int i = 0; i < myProjectiles.Count; i++)
            {
                // Shot and Spread projectiles use the same body and glow sprites, so they are
                // drawn identically; Missile uses its own pair. In each case the glow is drawn
                // after the body, at the same angle and position.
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
            #endregion

            #region Pickups
            for (int i = 0; i < myPickups.Count; i++)
            {
                // Each pickup is drawn twice. First comes a large outer layer at scale 2, with
                // alpha a quarter of its life. Then a small inner layer at scale 0.5 is drawn with
                // full life as alpha. A life of 1 gives an outer alpha of 0.25 and an inner alpha
                // of 1.
                spPKUP.Position = myPickups[i].pos;
                spPKUP.Angle = myPickups[i].angle;
                spPKUP.Scale = 2f;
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
                // The inner layer uses the negated, wrapped angle, so it turns the opposite way to
                // the outer layer.
                spPKUP.Angle = Angles.WrapAngle((myPickups[i].angle * -1));
                spPKUP.Scale = 0.5f;
                if (myPickups[i].pickUpType == enPickUpType.Primary)
                {
                    spPKUP.Color = new Color(1, 1, 0, myPickups[i].life);
                }
                if (myPickups[i].pickUpType == enPickUpType.Secondary)
                {
                    spPKUP.Color = new Color(1, 0.75f, 1, myPickups[i].life);
                }
                if (myPickups[i].pickUpType == enPickUpType.EnergyBar)
                {
                    spPKUP.Color = new Color(0.75f, 1, 0.75f, myPickups[i].life);
                }
                spPKUP.Draw(gameTime);
            }
            #endregion

            #region Enemies
            for (int i = 0; i < myEnemies.Count; i++)
            {
                if (myEnemies[i].enemyType == enEnemyType.NMEShip)
                {
                    // NMEShip enemies reuse the player's spShip sprite. Its angle and position are
                    // saved and restored so that later code reading spShip, such as the lives
                    // display and the rank messages placed at spShip.Position, still sees the
                    // player.
                    float angle = spShip.Angle;
                    Vector2 pos = spShip.Position;
                    spShip.Angle = myEnemies[i].object2D.Angle;
                    spShip.Position = myEnemies[i].object2D.Position;
                    spShip.Draw(gameTime);
                    spShip.Angle = angle;
                    spShip.Position = pos;
                    // Adding the per-enemy glowOffSet to the time shifts each enemy's pulse phase.
                    // The alpha is 0.5 plus half the modulator value, so it never drops below the
                    // 0.5 base.
                    spShipGlow.Color = new Color(0f, 0f, 1f, 0.5f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + myEnemies[i].glowOffSet, 3) * 0.5f);
                    spShipGlow.Angle = myEnemies[i].object2D.Angle;
                    spShipGlow.Position = myEnemies[i].object2D.Position;
                    spShipGlow.Draw(gameTime);

                }
                if (myEnemies[i].enemyType == enEnemyType.Snake)
                {
                    // Scales are reset to 1 for the head because the previous snake's tail loop
                    // left these shared sprites shrunk.
                    spNME_G.Scale = 1;
                    spNME_GGlow.Scale = 1;
                    spNME_G.Angle = myEnemies[i].object2D.Angle;
                    spNME_G.Position = myEnemies[i].object2D.Position;
                    spNME_G.Draw(gameTime);
                    spNME_GGlow.Color = new Color(0f, 0f, 1f, 0.5f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + myEnemies[i].glowOffSet, 3) * 0.5f);
                    spNME_GGlow.Angle = myEnemies[i].object2D.Angle;
                    spNME_GGlow.Position = myEnemies[i].object2D.Position;
                    spNME_GGlow.Draw(gameTime);

                    for (int x = 0; x < myEnemies[i].tail.Count; x++)
                    {
                        // Tail segments taper by 0.03 per index; for example, segment 10 is drawn
                        // at scale 0.7.
                        spNME_G.Scale = 1 - (0.03f * x);
                        spNME_GGlow.Scale = 1 - (0.03f * x);
                        // Segment 0 is angled from itself toward the head's position, and each
                        // later segment toward the segment before it, so the tail follows the
                        // body's curve.
                        float angle = ((x == 0) ? Angles.AngleToTarget(myEnemies[i].tail[x], myEnemies[i].object2D.Position) : Angles.AngleToTarget(myEnemies[i].tail[x], myEnemies[i].tail[x - 1]));
                        spNME_G.Angle = angle;
                        spNME_G.Position = myEnemies[i].tail[x];
                        spNME_G.Draw(gameTime);
                        // Tail glows are dimmer than the head's: blue is 0.75 and the alpha is
                        // 0.25 plus a quarter of the modulator value, against the head's 0.5 plus
                        // half.
                        spNME_GGlow.Color = new Color(0f, 0f, 0.75f, 0.25f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + myEnemies[i].glowOffSet, 3) * 0.25f);
                        spNME_GGlow.Angle = angle;
                        spNME_GGlow.Position = myEnemies[i].tail[x];
                        spNME_GGlow.Draw(gameTime);
                    }
                }
                if (myEnemies[i].enemyType == enEnemyType.Vortex)
                {
                    if (myEnemies[i].lifeTimer < 2)
                    {
                        spVortexA.Scale = Math.Min(myEnemies[i].lifeTimer, 1) * 2;
                        spVortexB.Scale = Math.Min(myEnemies[i].lifeTimer, 1);
                    }
                    if (myEnemies[i].lifeTimer >= 2)
                    {
                        spVortexA.Scale = (3 - myEnemies[i].lifeTimer) * 2;
                        spVortexB.Scale = (3 - myEnemies[i].lifeTimer);
                    }
                    spVortexA.Angle = myEnemies[i].object2D.Angle;
                    spVortexA.Position = myEnemies[i].object2D.Position;
                    // In the visible pass each vortex layer is drawn once at half alpha, unlike
                    // the twelve full-white draws in the refraction pass.
                    spVortexA.Color = new Color(1, 1, 1, 0.5f);
                    spVortexA.Draw(gameTime);
                    spVortexB.Angle = myEnemies[i].secondAngle;
                    spVortexB.Position = myEnemies[i].object2D.Position;
                    spVortexB.Color = new Color(1, 1, 1, 0.5f);
                    spVortexB.Draw(gameTime);
                }
                if (myEnemies[i].enemyType == enEnemyType.Egg)
                {
                    spNME_A.Angle = myEnemies[i].object2D.Angle;
                    spNME_A.Position = myEnemies[i].object2D.Position;
                    spNME_A.Draw(gameTime);
                    spNME_AGlow.Color = new Color(0f, 0f, 1f, 0.5f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + myEnemies[i].glowOffSet, 3) * 0.5f);
                    spNME_AGlow.Angle = myEnemies[i].object2D.Angle;
                    spNME_AGlow.Position = myEnemies[i].object2D.Position;
                    spNME_AGlow.Draw(gameTime);
                }
                if (myEnemies[i].enemyType == enEnemyType.Swarmer)
                {
                    spNME_F.Angle = myEnemies[i].object2D.Angle;
                    spNME_F.Position = myEnemies[i].object2D.Position;
                    spNME_F.Draw(gameTime);
                    spNME_FGlow.Color = new Color(0, 1, 0, 0.5f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + myEnemies[i].glowOffSet, 3) * 0.5f);
                    spNME_FGlow.Angle = myEnemies[i].object2D.Angle;
                    spNME_FGlow.Position = myEnemies[i].object2D.Position;
                    spNME_FGlow.Draw(gameTime);
                }
                if (myEnemies[i].enemyType == enEnemyType.Drone)
                {
                    spNME_B.Angle = myEnemies[i].object2D.Angle;
                    spNME_B.Position = myEnemies[i].object2D.Position;
                    spNME_B.Draw(gameTime);
                    spNME_BGlow.Color = new Color(1, 0, 0, 0.5f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + myEnemies[i].glowOffSet, 3) * 0.5f);
                    spNME_BGlow.Angle = myEnemies[i].object2D.Angle;
                    spNME_BGlow.Position = myEnemies[i].object2D.Position;
                    spNME_BGlow.Draw(gameTime);
                }
                if (myEnemies[i].enemyType == enEnemyType.Stealer)
                {
                    spNME_C.Angle = myEnemies[i].object2D.Angle;
                    spNME_C.Position = myEnemies[i].object2D.Position;
                    spNME_C.Draw(gameTime);
                    spNME_CGlow.Color = new Color(1, 0, 1, 0.5f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + myEnemies[i].glowOffSet, 3) * 0.5f);
                    spNME_CGlow.Angle = myEnemies[i].object2D.Angle;
                    spNME_CGlow.Position = myEnemies[i].object2D.Position;
                    spNME_CGlow.Draw(gameTime);
                }
                if (myEnemies[i].enemyType == enEnemyType.Queen)
                {
                    spNME_D.Angle = myEnemies[i].object2D.Angle;
                    spNME_D.Position = myEnemies[i].object2D.Position;
                    spNME_D.Draw(gameTime);
                    spNME_DGlow.Color = new Color(0, 1, 1, 0.5f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + myEnemies[i].glowOffSet, 3) * 0.5f);
                    spNME_DGlow.Angle = myEnemies[i].object2D.Angle;
                    spNME_DGlow.Position = myEnemies[i].object2D.Position;
                    spNME_DGlow.Draw(gameTime);
                }

                if (myEnemies[i].enemyType == enEnemyType.King)
                {
                    spNME_E.Angle = myEnemies[i].object2D.Angle;
                    spNME_E.Position = myEnemies[i].object2D.Position;
                    spNME_E.Draw(gameTime);
                    spNME_EGlow.Color = new Color(1, 0, 0, 0.5f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds + myEnemies[i].glowOffSet, 3) * 0.5f);
                    spNME_EGlow.Angle = myEnemies[i].object2D.Angle;
                    spNME_EGlow.Position = myEnemies[i].object2D.Position;
                    spNME_EGlow.Draw(gameTime);
                }
            }
            #endregion

            #region PLAY_FLOAT_TEXT

            // These particle systems draw after the enemies, so their effects appear on top of the
            // ships.
            myPS_F.Draw(gameTime);
            myPS_SPWN.Draw(gameTime);
            myPS_WD.Draw(gameTime);
            myPS_BLASTER.Draw(gameTime);
            myPS_SPREAD.Draw(gameTime);
            myPS_LASER.Draw(gameTime);
            myPS_MISSILE.Draw(gameTime);

            // While a death timeout runs, "Get Ready" is shown if lives remain and "Game Over" if
            // none do. Both messages appear only once deathTimeOut is below 3.
            if (deathTimeOut > 0)
            {
                if (lives > 0)
                {
                    if (deathTimeOut < 1)
                    {
                        spGetReady.Scale = 1 + ((1 - deathTimeOut) * 2);
                        spGetReady.Scale = 1;
                    }
                    else
                    { spGetReady.Scale = 1; }
                    if (deathTimeOut < 3)
                    {
                        // The glow alpha is deathTimeOut - 2, which is positive only above 2; for
                        // example, 2.5 gives 0.5. The text alpha equals deathTimeOut below 1 and
                        // is 1 otherwise, so 0.4 gives 0.4.
                        spGetReadyGlow.Color = new Color(1, 1, 1, deathTimeOut - 2);
                        spGetReady.Color = new Color(1, 1, 1, (deathTimeOut < 1) ? deathTimeOut : 1);
                        spGetReady.Draw(gameTime);
                        spGetReadyGlow.Draw(gameTime);
                    }
                }
                else
                {
                    if (deathTimeOut < 1)
                    {
                        spGameOver.Scale = 1 + ((1 - deathTimeOut) * 2);
                        spGameOver.Scale = 1;
                    }
                    else
                    { spGameOver.Scale = 1; }
                    if (deathTimeOut < 3)
                    {
                        spGameOverGlow.Color = new Color(1, 1, 1, deathTimeOut - 2);
                        // Unlike "Get Ready", the Game Over text stays at full opacity throughout;
                        // only its glow follows the timeout.
                        spGameOver.Color = new Color(1, 1, 1, 1);
                        spGameOver.Draw(gameTime);
                        spGameOverGlow.Draw(gameTime);
                    }
                }
            }
            // Once the game-over timeout has run out with no lives left, a BACK prompt is centred
            // horizontally by subtracting half its measured width from the viewport's centre, 25
            // px below the Game Over sprite, which is drawn again here.
            if (lives == 0 && deathTimeOut == 0)
            {
                objGame.SpriteBatch.DrawString(sfRankFont, "Press BACK to return to title screen",
                    new Vector2((objGame.GraphicsDevice.Viewport.Width / 2) - (sfRankFont.MeasureString("Press BACK to return to title screen").X / 2), spGameOver.Position.Y + 25),
                    Color.Gray);
                spGameOver.Draw(gameTime);
            }
            #endregion

            #region Reticule - MOUSE
            if (bMouseControl) // Use mouse control
            {
                spReticule.Position = retScreen; // change based on mouse control settings
                spReticule.Draw(gameTime);
            }
            #endregion

            #region State Messages
            // A state message shows only while messageTimeOut is strictly between 0 and 3 and a
            // message type is set. Its fade uses the same formulas as the Get Ready text.
            if ((messageTimeOut < 3 && messageTimeOut > 0) && messageType != enMessageText.none)
            {
                // The enum value minus one indexes spText and spTextGlow, so value 1 selects
                // element 0.
                clsSpriteStatic sp = spText[(int)messageType - 1];
                clsSpriteStatic spg = spTextGlow[(int)messageType - 1];
                spg.Color = new Color(1, 1, 1, messageTimeOut - 2);
                sp.Color = new Color(1, 1, 1, (messageTimeOut < 1) ? messageTimeOut : 1);
                sp.Draw(gameTime);
                spg.Draw(gameTime);
                if (messageType2 != enMessageText.none)
                {
                    sp = spText[(int)messageType2 - 1];
                    spg = spTextGlow[(int)messageType2 - 1];
                    spg.Color = new Color(1, 1, 1, messageTimeOut - 2);
                    sp.Color = new Color(1, 1, 1, (messageTimeOut < 1) ? messageTimeOut : 1);
                    // The second message shares sprites with the first, so it is moved 30 px down
                    // for this draw and moved back 30 px afterwards; skipping the restore would
                    // shift that message on every frame it appears.
                    sp.Position = new Vector2(sp.Position.X, sp.Position.Y + 30);
                    spg.Position = new Vector2(spg.Position.X, spg.Position.Y + 30);
                    sp.Draw(gameTime);
                    spg.Draw(gameTime);
                    sp.Position = new Vector2(sp.Position.X, sp.Position.Y - 30);
                    spg.Position = new Vector2(spg.Position.X, spg.Position.Y - 30);
                }
            }
            #endregion

            #region ScoreText
            for (int i = 0; i < myScoreText.Count; i++)
            {
                // A temporary object carries the world position so myCamera.ScreenPosition can
                // convert it to screen coordinates for DrawString.
                clsObject2D o = new clsObject2D();
                o.Position = myScoreText[i].position;
                Vector2 p = myCamera.ScreenPosition(o);
                // Subtracting half the measured text width centres the score text on its world
                // point. Its alpha is the entry's timeOut.
                p.X = p.X - objGame.SpriteFont.MeasureString(myScoreText[i].score).X * 0.5f;
                objGame.SpriteBatch.DrawString(objGame.SpriteFont, myScoreText[i].score, p, new Color(1, 1, 1, myScoreText[i].timeOut));
            }
            #endregion

            #region Ships in Hand
            // Shows lives - 1 ship icons in screen space. The first sits at the title-safe right
            // edge and each further icon is 32 px left of the one before; for example, 3 lives
            // draws 2 icons.
            for (int i = 0; i < lives - 1; i++)
            {
                // The player's position and angle are saved, and the camera is restored to
                // myCamera afterwards, so the shared player sprite is unchanged after the HUD
                // draw.
                Vector2 pos = spShip.Position;
                float angle = spShip.Angle;
                spShip.Angle = 270;
                spShip.Position = new Vector2(objGame.GraphicsDevice.Viewport.TitleSafeArea.Right - (32 * i), objGame.GraphicsDevice.Viewport.TitleSafeArea.Top + GRIDSIZE);
                spShip.Camera = null; // draw in screenspace
                spShip.Draw(gameTime);
                spShip.Position = pos;
                spShip.Angle = angle;
                spShip.Camera = myCamera;
            }
            #endregion

            #region Bomb-Count
            for (int i = 0; i < bombCount; i++)
            {
                // Bomb icons reuse the egg enemy sprite at quarter alpha, in a row 32 px below the
                // lives row. Position, angle, colour and camera are all restored after each draw.
                Vector2 pos = spNME_A.Position;
                float angle = spNME_A.Angle;
                Color clr = spNME_A.Color;
                spNME_A.Angle = 270;
                spNME_A.Position = new Vector2(objGame.GraphicsDevice.Viewport.TitleSafeArea.Right - (32 * i), objGame.GraphicsDevice.Viewport.TitleSafeArea.Top + 32 + GRIDSIZE);
                spNME_A.Camera = null; // draw in screenspace
                spNME_A.Color = new Color(1, 1, 1, 0.25f);
                spNME_A.Draw(gameTime);
                spNME_A.Position = pos;
                spNME_A.Angle = angle;
                spNME_A.Color = clr;
                spNME_A.Camera = myCamera;
            }
            #endregion

            #region Weapon-NRG-Bar
            // The energy bar is centred horizontally at the viewport middle and placed GRIDSIZE px
            // below the title-safe top; the rank name later uses i_y as well.
            int i_cx = objGame.GraphicsDevice.Viewport.Width / 2;
            int i_y = objGame.GraphicsDevice.Viewport.TitleSafeArea.Top + GRIDSIZE;
            spNRG.Color = new Color(1, 1, 1, 0.25f);
            int x4;
            // The energy bar is mirrored about the screen centre with one 4 px cell per 4 energy
            // on each side.
            for (x4 = 0; x4 < weaponNRGMAX / 4f; x4++)
            {
                // Offsets grow by 4 px per cell starting at 4, so the centre column itself is left
                // empty; for example, a weaponNRGMAX of 100 gives 25 background cells per side,
                // the outermost at ±100.
                spNRG.Position = new Vector2(i_cx - ((x4 + 1) * 4), i_y);
                spNRG.Draw(gameTime); // left side

                spNRG.Position = new Vector2(i_cx + ((x4 + 1) * 4), i_y);
                spNRG.Draw(gameTime); // right side
            }
            Color gc;
            // The fill is green above half of weaponNRGMAX, yellow above a quarter, and red
            // otherwise; for example, with a max of 100, an energy of 30 shows yellow.
            if (weaponNRG > (weaponNRGMAX / 2))
            {
                gc = new Color(0, 1, 0, 0.75f);
            }
            else if (weaponNRG > (weaponNRGMAX / 4))
            {
                gc = new Color(1, 1, 0, 0.75f);
            }
            else
            {
                gc = new Color(1, 0, 0, 0.75f);
            }
            spNRG_Glow.Color = gc;

            // The cast applies to weaponNRG only, and the loop runs while x4 is below that value
            // divided by 4, so a partial cell still lights; an energy of 10 gives 2.5 and lights 3
            // cells per side.
            for (x4 = 0; x4 < (int)weaponNRG / 4f; x4++)
            {
                spNRG_Glow.Position = new Vector2(i_cx - ((x4 + 1)*4), i_y);
                spNRG_Glow.Draw(gameTime);

                spNRG_Glow.Position = new Vector2(i_cx + ((x4+1) * 4), i_y);
                spNRG_Glow.Draw(gameTime);
            }
            #endregion

            #region Pickup Primary

            int ex;
            int ey;
            Color c;
            // The primary pickup bar is hidden once PrimaryMaxed() returns true; otherwise 15
            // slots are drawn starting 80 px left of centre, GRIDSIZE px above the title-safe
            // bottom.
            if (!PrimaryMaxed())
            {
                ex = objGame.GraphicsDevice.Viewport.Width / 2 - 80;
                ey = objGame.GraphicsDevice.Viewport.TitleSafeArea.Bottom - GRIDSIZE;
                for (int i = 0; i < 15; i++)
                {
                    spPowerBar.Position = new Vector2(ex, ey);
                    spPowerBar.Draw(gameTime);
                    ex += 10;
                    // Each slot advances 10 px, and after slots 4, 9 and 14 an extra 5 px gap
                    // separates the groups of five; default's continue just moves to the next
                    // slot. Tracing from the centre: slots 0–4 sit at -80 to -40, slots 5–9 at -25
                    // to 15, and slots 10–14 at 30 to 70.
                    switch (i)
                    {
                        case 4:
                            ex += 5;
                            break;
                        case 9:
                            ex += 5;
                            break;
                        case 14:
                            ex += 5;
                            break;
                        default:
                            continue;    
                    }
                }
                c = Color.Red;
                // The fill pulses, and the X button prompt appears, when the pickup count reaches
                // 5, 10 or 15 while weapon slot 0, 1 or 2 respectively still has power below 3.
                if ((pickUpCountPrimary >= 15 && primaryWeapons[2].power < 3) 
                    || (pickUpCountPrimary >= 10 && primaryWeapons[1].power < 3) 
                    || (pickUpCountPrimary >= 5 && primaryWeapons[0].power < 3))
                {
                    c = new Color(1, 0, 0, 0.25f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds, 5) * 0.75f);
                    // The prompt sits at the horizontal centre, 48 px above the title-safe bottom;
                    // the Y prompt below uses the same spot.
                    Vector2 buttonpos = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2, objGame.GraphicsDevice.Viewport.TitleSafeArea.Bottom - 48);
                    spButtonX.Color = new Color(1, 1, 1, 0.25f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds, 5) * 0.75f);
                    spButtonX.Position = buttonpos;
                    spButtonX.Draw(gameTime);
                }
                spPowerBarGlow.Color = c;
                ex = objGame.GraphicsDevice.Viewport.Width / 2 - 80;
                // Filled slots are laid out with the same spacing as the empty slots, so each
                // pickup lights the slot under it.
                for (int i = 0; i < pickUpCountPrimary; i++)
                {
                    spPowerBarGlow.Position = new Vector2(ex, ey);
                    spPowerBarGlow.Draw(gameTime);
                    ex += 10;
                    switch (i)
                    {
                        case 4:
                            ex += 5;
                            break;
                        case 9:
                            ex += 5;
                            break;
                        case 14:
                            ex += 5;
                            break;
                        default:
                            continue;
                    }
                }
            }
            #endregion

            #region Pickup Secondary

            if (!SecondaryMaxed())
            {
                // The secondary bar has 5 slots starting 25 px left of centre, at -25, -15, -5, 5
                // and 15, on the title-safe bottom line. Its case 9 and case 14 gaps are never
                // reached with i below 5.
                ex = objGame.GraphicsDevice.Viewport.Width / 2 - (5 * 5);
                ey = objGame.GraphicsDevice.Viewport.TitleSafeArea.Bottom;
                for (int i = 0; i < 5; i++)
                {
                    spPowerBar.Position = new Vector2(ex, ey);
                    spPowerBar.Draw(gameTime);
                    ex += 10;
                    switch (i)
                    {
                        case 4:
                            ex += 5;
                            break;
                        case 9:
                            ex += 5;
                            break;
                        case 14:
                            ex += 5;
                            break;
                        default:
                            continue;
                    }
                }
                c = Color.Purple;
                // The purple fill pulses, and the Y prompt shows, once 5 support pickups are held
                // while support weapon 0 still has power below 3.
                if (pickUpCountSupport >= 5 && supportWeapons[0].power < 3)
                {
                    c = new Color(1, 0, 1, 0.25f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds, 5) * 0.75f);
                    Vector2 buttonpos = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2, objGame.GraphicsDevice.Viewport.TitleSafeArea.Bottom - 48);
                    spButtonY.Color = new Color(1, 1, 1, 0.25f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds, 5) * 0.75f);
                    spButtonY.Position = buttonpos;
                    spButtonY.Draw(gameTime);
                }
                spPowerBarGlow.Color = c;
                ex = objGame.GraphicsDevice.Viewport.Width / 2 - (5 * 5);
                for (int i = 0; i < pickUpCountSupport; i++)
                {
                    spPowerBarGlow.Position = new Vector2(ex, ey);
                    spPowerBarGlow.Draw(gameTime);
                    ex += 10;
                    switch (i)
                    {
                        case 4:
                            ex += 5;
                            break;
                        case 9:
                            ex += 5;
                            break;
                        case 14:
                            ex += 5;
                            break;
                        default:
                            continue;
                    }
                }
            }
            #endregion
            
            #region Scores
            // The score is zero-padded to 7 digits; 1234 becomes "0001234".
            string s_score = score.ToString().PadLeft(7, '0');
            Vector2 vScore = new Vector2(objGame.GraphicsDevice.Viewport.TitleSafeArea.Left, (float)objGame.GraphicsDevice.Viewport.TitleSafeArea.Top);

            // The rank value is (RankCalculator - 8) / 2 cast to the enum, capped above at
            // Nebulon_Addict; for example, a RankCalculator of 14 gives rank value 3.
            enCombatRank enRank = (enCombatRank)((RankCalculator - 8) / 2);
            if (enRank > enCombatRank.Nebulon_Addict)
            { enRank = enCombatRank.Nebulon_Addict; }
            // Any change from the stored rank plays the upgrade sound, resets RankAlpha to 1 and
            // queues a message above the player's ship. A higher rank queues the promotion text
            // and a lower one the demotion text, with underscores shown as spaces.
            if (enRank != combatRank)
            {
                objGame.PlaySound("weapon_upgrade");
                RankAlpha = 1;
                if (enRank > combatRank)
                {
                    myScoreText.Add(new stScoreText(new Vector2(spShip.Position.X, spShip.Position.Y - 25), "Promotion: " + enRank.ToString().Replace("_", " ")));
                }
                else
                {
                    myScoreText.Add(new stScoreText(new Vector2(spShip.Position.X, spShip.Position.Y - 25), "You are being demoted: " + enRank.ToString().Replace("_", " ")));
                }
            }
            // Storing the rank here means the change branch runs only on the first frame of each
            // change.
            combatRank = enRank;

            string rankName = combatRank.ToString().Replace("_", " ");
            // The rank name is centred under the energy bar, GRIDSIZE px below i_y, and fades with
            // RankAlpha.
            objGame.SpriteBatch.DrawString(sfRankFont, rankName, new Vector2((objGame.GraphicsDevice.Viewport.Width / 2) - (sfRankFont.MeasureString(rankName).X / 2), (i_y + GRIDSIZE)), new Color(1, 1, 1, RankAlpha));
            objGame.SpriteBatch.DrawString(sfScoreFont, s_score, vScore, new Color(1, 1, 1, 0.25f));
            vScore.Y += 25;
            objGame.SpriteBatch.DrawString(sfScoreFont, "X " + multiplier.ToString(), vScore, new Color(1, 1, 1, 0.25f));
            // The paused texts are centred and placed relative to the first shield sprite's
            // vertical position.
            if (myState == enGameScreenState.WaitingForReturn)
            {
                objGame.SpriteBatch.DrawString(sfScoreFont, "PAUSED", new Vector2((objGame.GraphicsDevice.Viewport.Width / 2) - (sfScoreFont.MeasureString("PAUSED").X / 2), spShield1.Position.Y + 50), Color.Gray);
                objGame.SpriteBatch.DrawString(sfRankFont, "PRESS START TO CONTINUE", new Vector2((objGame.GraphicsDevice.Viewport.Width / 2) - (sfRankFont.MeasureString("PRESS START TO CONTINUE").X / 2), spShield1.Position.Y + 80), Color.Gray);
            }
            #endregion

            #region Trial Timer

            if (Guide.IsTrialMode)
            {
                // The trial countdown is shown as four minutes minus demoTime, as m:ss; once
                // demoTime passes four minutes the parts go negative.
                TimeSpan a = new TimeSpan(0, 4, 0);

                TimeSpan f;

                f = a - demoTime;

                // Minutes are shown unpadded and seconds padded to two digits; for example, a
                // demoTime of 2:55 gives "1:05". The timer sits in the bottom-left title-safe
                // corner, one font line up.
                objGame.SpriteBatch.DrawString(sfScoreFont, f.Minutes.ToString() + ":" + f.Seconds.ToString("00"), new Vector2(objGame.GraphicsDevice.Viewport.TitleSafeArea.Left, (float)objGame.GraphicsDevice.Viewport.TitleSafeArea.Bottom - sfScoreFont.LineSpacing), Color.White);
            }
            #endregion

            // SpriteBatch.End submits the queued sprites, so it comes before myRenderTarget.End
            // closes the main target.
            objGame.SpriteBatch.End();
            myRenderTarget.End();
            #endregion PLAY_GRID
        }
    }
}
