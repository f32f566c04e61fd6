/*
 * Advances one tick of the dual-stick play screen by changing the shared fields of this partial
 * class in a fixed order. After base.Update, it handles trial expiry and pause, and a paused
 * screen returns early. Otherwise it adapts the spawn rate, refills energy, shields and immunity,
 * and reads pad, keyboard and mouse input for bombs, upgrades, firing and thrust. It then moves
 * projectiles and the ship, updates particle systems and rumble, spawns enemies, runs each enemy
 * type's behaviour, and handles pickups and the extra life and bomb thresholds. It ends with a
 * pass that merges enemies and resolves ship, laser and projectile hits, restarting from the first
 * enemy after any change to the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Sprites;
using AnarchyEngine.Core.Particles;

using Random = AnarchyEngine.Core.Helpers.Random;

namespace Nebulon.GameScreens
{
    public partial class clsGameScreenPlay_DualStick : clsGameScreen2D, iGameScreenPlay_DualStick
    {
        /// <summary>
        /// Timers, decays and speeds in this method move by a fixed step per call, not scaled by
        /// elapsed time, so the durations in these comments are counted in updates. The exceptions
        /// are the trial clock, the glow and wobble effects that read total game time, and the
        /// systems that are handed gameTime.
        /// </summary>
        public override void Update( GameTime gameTime )
        {
            // base.Update runs before the paused early return below, so the base screen's own
            // per-tick work still happens while this screen is paused.
            base.Update( gameTime );

            // check for last trial minutes
            if (Guide.IsTrialMode)
            {
                // demoTime accumulates only in trial mode. Once its Minutes part reaches 4 while
                // the screen is Active, the screen marks itself Dead, stops the music and loads
                // the promo screen. The rest of this Update still runs for this tick.
                demoTime += gameTime.ElapsedGameTime;
                if (demoTime.Minutes >= 4 && myState == enGameScreenState.Active)
                {
                    myState = enGameScreenState.Dead;
                    MediaPlayer.Stop();
                    objGame.LoadScreen("PROMO", typeof(clsGameScreenPromo), null);
                }
            }
            // disconnected pause
            if (objGame.Controller.Connected == false || objGame.IsActive == false)
            {
                // Losing the controller or window focus forces a pause, but only while lives
                // remain and the screen is Active. Nothing here unpauses on its own, so the player
                // must press Start or P to resume.
                if (lives > 0 && base.State == enGameScreenState.Active)
                {
                    base.State = enGameScreenState.Paused;
                }
            }
            // update rank alpha color
            if (RankAlpha > 0.25f)
                RankAlpha -= 0.01f;
            // spawn
            if (myEnemies.Count > maxEnemies)
            {
                // When the list is over the cap, only the last enemy in it is removed per update,
                // with a spawn burst at its spot. If maxEnemies drops from 20 to 12, for example,
                // the eight extra enemies vanish over eight consecutive updates.
                myPS_SPWN.Position = myEnemies[myEnemies.Count - 1].object2D.Position;
                myPS_SPWN.Emit(Color.White);

                myPS_R.Position = myEnemies[myEnemies.Count - 1].object2D.Position;
                myPS_R.Emit(Color.White);

                myEnemies.RemoveAt(myEnemies.Count - 1);
            }
            // pause game
            if (objGame.Controller.newGamePadState.Buttons.Start == ButtonState.Pressed &&
                 objGame.Controller.oldGamePadState.Buttons.Start != ButtonState.Pressed ||
                 objGame.Controller.IsNewKeyPress(Keys.P))
            {
                // The test reads as (Start newly pressed) || (P newly pressed), because && binds
                // tighter than ||. Comparing newGamePadState with oldGamePadState makes a held
                // Start toggle only once. With no lives left the toggle is ignored, so the
                // game-over wait cannot be paused.
                if (lives > 0)
                {
                    if (this.State == enGameScreenState.Active)
                    {
                        this.State = enGameScreenState.Paused;
                    }
                    else if (State == enGameScreenState.Paused)
                    {
                        this.State = enGameScreenState.Active;
                    }
                }
            }
            // update if alive
            if (base.State == enGameScreenState.Paused)
            {
                // While paused everything below is skipped: timers, regeneration, movement,
                // spawning, particle updates, enemy behaviour and collisions.
                return;
            }
            // mouse members
            MouseState mouseState = Mouse.GetState();

            // set retScreen as new screen
            retScreenOld = retScreen;

            // set mousepos to screen center
            float mouseX = objGame.GraphicsDevice.Viewport.Width / 2.0f;
            // These screen-centre values are not read again in this method.
            float mouseY = objGame.GraphicsDevice.Viewport.Height / 2.0f;

            // update message cooldown
            messageTimeOut -= 0.02f;

            // update message cooldown
            if( messageTimeOut < 0 )
                messageTimeOut = 0;

            // dynamic spawn rate
            spawnAdaptive -= 0.015f;

            // reduce spawn clocl
            if (spawnAdaptive <= 0.0f && lives > 0)
            {
                // adapt speed and reset
                spawnAdaptive = 5.0f;

                // adaptation
                double diff = 0.5f - (1.0f / ((spawnKills + 1) / (spawnDeaths * 3 + 1)));

                // sensitivity
                diff *= 0.00175f;

                // rest
                spawnDeaths = spawnKills = 0;

                // set old
                spawnDecremOld = spawnDecrement;

                // boost
                if (diff < 0)
                {
                    // spawnAdaptive falls 0.015 per update from 5.0, so this block runs about once
                    // every 334 updates. It weighs kills against deaths since the last run, with
                    // deaths counted three times, scales the result by 0.00175 and halves a
                    // negative step, so the rate eases down more slowly than it climbs.
                    // spawnDecrement is held in 0.01..0.1 and maxEnemies becomes
                    // (int)(spawnDecrement * 500) + 4. For example, 0.05 gives 29, which
                    // RankCalculator keeps before maxEnemies is capped at 20, while the 0.01 floor
                    // gives 9.
                    diff /= 2.0f;
                }

                // set
                spawnDecrement += (float)diff;

                // lower bounds
                if (spawnDecrement < 0.01f)
                    spawnDecrement = 0.01f;

                // upbound
                if (spawnDecrement > 0.1f)
                    spawnDecrement = 0.1f;

                // enemy cap
                maxEnemies = (int)(spawnDecrement * 500) + 4;

                // start rank calc with max
                RankCalculator = maxEnemies;

                // bound
                if (maxEnemies > 20)
                    maxEnemies = 20;
            }

            // immune time
            if (immuneTimeOut > 0.0f)
            {
                // immuneTimeOut is set to 1.0 when a respawn finishes and falls 0.005 per update,
                // which gives 200 updates of immunity. The collision checks treat any value above
                // zero as immune.
                immuneTimeOut -= 0.005f;
            }

            // nrg
            if (weaponNRG < weaponNRGMAX && bFiring == false)
            {
                // Energy refills 0.25 per update only while bFiring is false, and bFiring still
                // holds last update's value at this point. It is then clamped to weaponNRGMAX. A
                // collected pickup can push it above the max until this clamp runs on the next
                // update.
                weaponNRG += 0.25f;
            }
            // set
            if (weaponNRG > weaponNRGMAX)
                weaponNRG = weaponNRGMAX;

            // shield
            if (shieldPower < 4.0f)
            {
                // Shields regenerate 0.0025 per update up to about 4.0, so one lost point takes
                // 400 updates to return. A death restores the full 4.0 at once.
                shieldPower += 0.0025f;
            }

            // update starfield
            myClouds.Update( gameTime );
            myDust.Update( gameTime );

            // weapon cycle
            if (objGame.Controller.newGamePadState.Buttons.LeftShoulder == ButtonState.Pressed &&
                objGame.Controller.oldGamePadState.Buttons.LeftShoulder != ButtonState.Pressed ||
                 objGame.Controller.IsNewKeyPress(Keys.Tab))
            {
                // check for available weapon
                bool bFound = false;

                // loop
                while (bFound == false)
                {
                    // increment
                    currentWeaponPrimary++;

                    // dial around
                    if (currentWeaponPrimary >= primaryWeapons.Count)
                        currentWeaponPrimary = 0;

                    // check for avail and exit
                    if (primaryWeapons[currentWeaponPrimary].power > 0)
                    {
                        // exit
                        bFound = true;
                    }
                }
            }

            // fire
            if (objGame.Controller.newGamePadState.Buttons.B == ButtonState.Pressed &&
               objGame.Controller.oldGamePadState.Buttons.B != ButtonState.Pressed ||
                objGame.Controller.IsNewKeyPress(Keys.Space))
            {
                // check for bomb
                if (bombCount > 0 && lives > 0)
                {
                    //blow up
                    vibrationR = 2.0f;
                    // A bomb fires when B or Space is newly pressed, a bomb is held and lives
                    // remain. It sets both rumble motors to 2.0, clears every enemy with debris
                    // and a chance of a pickup, and spends one bomb. Bomb kills add no score, no
                    // multiplier progress and no spawnKills, so they do not feed the adaptive
                    // spawn rate.
                    vibrationL = 2.0f;

                    // release them all!
                    for (int i = 0; i < myEnemies.Count; i++)
                    {
                        // get pos
                        Vector2 p = myEnemies[i].object2D.Position;

                        // random pickup
                        if (insideGrid(p))
                        {
                            // Pickups from bombed enemies follow the same rules as laser and
                            // projectile kills, and only inside the grid. A drone gives a Primary
                            // and a stealer a Secondary when the roll beats PICKUPCHANCE. A queen
                            // gives an EnergyBar unless the roll is exactly zero.
                            if (myEnemies[i].enemyType == enEnemyType.Drone && Random.RandomFloat() > PICKUPCHANCE)
                            {
                                myPickups.Add(new stPickup(p, enPickUpType.Primary));
                            }

                            if (myEnemies[i].enemyType == enEnemyType.Stealer && Random.RandomFloat() > PICKUPCHANCE)
                            {
                                myPickups.Add(new stPickup(p, enPickUpType.Secondary));
                            }

                            if (myEnemies[i].enemyType == enEnemyType.Queen && Random.RandomFloat() > 0.0f)
                            {
                                myPickups.Add(new stPickup(p, enPickUpType.EnergyBar));
                            }
                        }

                        // get color
                        Color c = new Color(Random.RandomFloat(), Random.RandomFloat(), Random.RandomFloat());

                        // release
                        myPS_F.Position = p;
                        // Emit receives the enemy kind as its enum value plus one, so each kind
                        // gets its own debris setting. The ship's own death passes 5 instead.
                        myPS_F.Emit(c, (int)myEnemies[i].enemyType + 1);
                        myPS_FS.Position = p;
                        myPS_FS.Emit(c);

                        myPS_R.Position = p;
                        myPS_R.Emit(Color.White);
                    }

                    // kill em all
                    myEnemies.Clear();

                    // bomb
                    bombCount--;

                    // sound
                    objGame.PlaySound("bang_medium");
                }
            }

            // lerp to ship
            myCamera.Position = Vector2.Lerp(myCamera.Position + vel * 1.0f, this.spShip.Position, 0.05f);

            // death; at zero lives this runs every frame, waiting for A
            if (deathTimeOut > 0 || lives == 0)
            {
                // check for zero
                float fOldDeathTimeOut = deathTimeOut;

                // update
                deathTimeOut -= 0.02f;

                // only once on 3.0f
                if (deathTimeOut <= 3.0f && fOldDeathTimeOut >= 3.0f)
                {
                    // get ready
                    if(lives > 0)
                        objGame.PlaySound("voice_get_ready");

                    // gameover
                    if (lives == 0)
                        objGame.PlaySound("voice_gameover");
                }

                // end
                if (deathTimeOut < 0)
                {
                    // deathTimeOut starts at 5.0 and falls 0.02 per update, so the death sequence
                    // lasts 250 updates. The voice cue plays on the single update where the value
                    // crosses 3.0, after 100 updates, found by comparing fOldDeathTimeOut with the
                    // new value. Once the value goes below zero it is pinned to 0, the ship gets
                    // immunity, and multiplier and lifeScore reset.
                    deathTimeOut = 0;
                    immuneTimeOut = 1.0f;
                    multiplier = 1;
                    lifeScore = 0;
                    // explode
                    if (lives > 0)
                    {
                        // With lives left, the respawn is shown by bursts at the ship. The ship
                        // stays where it died because its position is not reset here.
                        myPS_R.Position = spShip.Position;
                        myPS_R.Emit(Color.White);

                        myPS_SPWN.Position = spShip.Position;
                        myPS_SPWN.Emit(Color.White);
                    }

                    // submit
                    if (lives == 0)
                    {
                        // With no lives left, deathTimeOut is pinned at 0 and this branch runs
                        // every update, waiting for A. A is read as held, not as newly pressed, so
                        // a button already down when the sequence ends leaves at once. High scores
                        // are checked only outside trial mode.
                        if (objGame.Controller.newGamePadState.Buttons.A == ButtonState.Pressed)
                        {
                            // update hiscore
                            if (!Guide.IsTrialMode)
                                CheckHiScore();

                            // exit
                            myState = enGameScreenState.Dead;
                            MediaPlayer.Stop();
                            if (Guide.IsTrialMode)
                                objGame.LoadScreen("PROMO", typeof(clsGameScreenPromo), null);
                            else
                                objGame.LoadScreen("TITLE", typeof(clsGameScreenTitle), null);
                        }
                    }
                }
            }

            // process input if ship is alive and not dying
            if (deathTimeOut == 0 && lives != 0)
            {
                // primary weapon upgrade
                if (objGame.Controller.newGamePadState.Buttons.X == ButtonState.Pressed &&
                    objGame.Controller.oldGamePadState.Buttons.X != ButtonState.Pressed ||
                    objGame.Controller.IsNewKeyPress(Keys.X))
                {
                    // upgrade laser
                    if (pickUpCountPrimary >= 15 && primaryWeapons[2].power < 3)
                    {
                        // current
                        currentWeaponPrimary = 2;

                        // graduate
                        stWeapon w = primaryWeapons[2];

                        // update
                        w.power++;
                        // The laser needs 15 primary pickups, which is the most a player can hold.
                        // The three upgrade checks are separate ifs tested laser, then plasma,
                        // then blaster, so one press can pay for several. With 15 pickups and the
                        // laser already at power 3, plasma takes 10 and blaster the remaining 5,
                        // and currentWeaponPrimary ends on the blaster.
                        primaryWeapons[2] = w;

                        // sub
                        pickUpCountPrimary -= 15;

                        // sound
                        objGame.PlaySound("weapon_upgrade");

                        // msg
                        messageTimeOut = 3.0f;
                        // A messageTimeOut of 3.0 falling 0.02 per update keeps the banner up for
                        // 150 updates. messageType2 shows unlocked at the first power level and
                        // upgraded after that.
                        messageType = enMessageText.laser;
                        messageType2 = w.power == 1 ? enMessageText.unlocked : enMessageText.upgraded;

                        // voice
                        objGame.PlaySound("voice_laser_" + (w.power == 1 ? "unlocked" : "upgraded"));
                    }

                    // upgrade plasma
                    if (pickUpCountPrimary >= 10 && primaryWeapons[1].power < 3)
                    {
                        // current
                        currentWeaponPrimary = 1;

                        // graduate
                        stWeapon w = primaryWeapons[1];

                        // update
                        w.power++;
                        primaryWeapons[1] = w;

                        // sub
                        pickUpCountPrimary -= 10;

                        // sound
                        objGame.PlaySound("weapon_upgrade");

                        // msg
                        messageTimeOut = 3.0f;
                        // Plasma costs 10 pickups per level up to power 3, and each level adds one
                        // shot to the spread fan below.
                        messageType = enMessageText.plasma;
                        messageType2 = w.power == 1 ? enMessageText.unlocked : enMessageText.upgraded;

                        // voice
                        objGame.PlaySound("voice_plasma_" + (w.power == 1 ? "unlocked" : "upgraded"));
                    }

                    // upgrade blaster
                    if (pickUpCountPrimary >= 5 && primaryWeapons[0].power < 3)
                    {
                        // current
                        currentWeaponPrimary = 0;

                        // graduate
                        stWeapon w = primaryWeapons[0];

                        // update
                        w.fireTimeOutReset -= 0.5f;
                        // Blaster levels also shorten its cooldown. fireTimeOutReset drops 0.5 per
                        // level while the cooldown falls 0.1 per update, so each level removes 5
                        // updates between shots. The message always says upgraded, and the
                        // blaster's fire path does not check its power.
                        w.power++;
                        primaryWeapons[0] = w;

                        // sub
                        pickUpCountPrimary -= 5;

                        // sound
                        objGame.PlaySound("weapon_upgrade");

                        // msg
                        messageTimeOut = 3.0f;
                        messageType = enMessageText.blaster;
                        messageType2 = enMessageText.upgraded;

                        // voice
                        objGame.PlaySound("voice_blaster_upgraded");
                    }
                }

                // support weapon upgrade
                if (objGame.Controller.newGamePadState.Buttons.Y == ButtonState.Pressed &&
                     objGame.Controller.oldGamePadState.Buttons.Y != ButtonState.Pressed ||
                     objGame.Controller.IsNewKeyPress(Keys.Y))
                {
                    // check for avail and exit
                    if (pickUpCountSupport >= 5 && pickUpCountSupport < 10 && supportWeapons[0].power < 3)
                    {
                        // current
                        currentWeaponSupport = 3;

                        // graduate
                        stWeapon w = supportWeapons[0];

                        // update
                        w.power++;
                        // pickUpCountSupport is capped at 5 by collection, so the 5..9 test in
                        // practice needs exactly 5, which is then spent. currentWeaponSupport is
                        // set to 3 because support slots are addressed as currentWeaponSupport -
                        // 3, which makes 3 the missile entry at index 0.
                        supportWeapons[0] = w;

                        // sub
                        pickUpCountSupport -= 5;

                        // sound
                        objGame.PlaySound("weapon_upgrade");

                        // msg
                        messageTimeOut = 3.0f;
                        messageType = enMessageText.missiles;
                        messageType2 = w.power == 1 ? enMessageText.unlocked : enMessageText.upgraded;

                        // voice
                        objGame.PlaySound("voice_missiles_" + (w.power == 1 ? "unlocked" : "upgraded"));
                    }
                }

                // default
                bLaserActive = false;

                //
                // fire weapon
                // 
                float angle = objGame.Controller.StickAngleRight;

                // check velocity
                if (objGame.Controller.StickVelocityRight > 0.0f)
                {
                    // bFiring stays true while the right stick is off centre, even in updates
                    // where cooldown or low energy stops a shot, so energy does not refill while
                    // aiming.
                    bFiring = true;
                    // fire cooldown
                    if (fireTimeOutPrimary == 0)
                    {
                        // blaster
                        if (currentWeaponPrimary == 0 && weaponNRG > 1)
                        {
                            // The blaster needs more than 1 energy and costs exactly 1 per shot.
                            // CheckWeaponNRG is called after every energy spend in this block.
                            weaponNRG--;
                            CheckWeaponNRG();

                            // sound
                            objGame.PlaySound("weapon_shot");

                            // get position
                            clsObject2D o = new clsObject2D();
                            o.Position = this.spShip.Position;
                            o.Angle = angle;
                            // The shot's velocity comes from moving a throwaway object 10 units
                            // along the stick angle, taking the offset, and adding the ship's vel,
                            // so shots inherit the ship's motion. Aiming along a heading while
                            // drifting at (1,0) gives a 10-unit step along that heading plus (1,0)
                            // per update.
                            o.MoveForward(10.0f);

                            // normalize v2Move
                            Vector2 v2Move = o.Position - spShip.Position + vel;

                            // add engaged
                            stProjectile proj = new stProjectile(this.spShip.Position, angle, v2Move, enProjectileType.Shot, 1.0f);
                            myProjectiles.Add(proj);

                            // vib
                            vibrationR = 0.5f;
                        }

                        // spread
                        if (currentWeaponPrimary == 1 && weaponNRG > primaryWeapons[1].power + 1)
                        {
                            // sound
                            objGame.PlaySound("weapon_spread");

                            // max
                            int iMax = primaryWeapons[1].power + 1;
                            // The spread fires iMax = power + 1 shots. It needs more than iMax
                            // energy and spends iMax * 0.75. At power 3 the four shots need more
                            // than 4 energy and cost 3.0. At power 0, iMax is 1 and a single
                            // straight shot costs 0.75.
                            weaponNRG -= (float)iMax * 0.75f;
                            CheckWeaponNRG();
                            // (iMax / 2) is integer division, so the fan starts at -5 times half
                            // the shot count and steps 5 degrees. Power 1 fires at -5 and 0, power
                            // 2 at -5, 0 and 5, and power 3 at -10, -5, 0 and 5.
                            float fAngle = (iMax / 2) * -5;

                            for (int z = 0; z < iMax; z++)
                            {
                                // get position
                                clsObject2D o = new clsObject2D();
                                o.Position = this.spShip.Position;
                                // The fan offset only affects the velocity taken from o. Every
                                // shot's stProjectile is built with the plain stick angle.
                                o.Angle = angle;

                                // add
                                o.Angle += fAngle;

                                // incr
                                fAngle += 5;

                                // fwd
                                o.MoveForward(10.0f);

                                // normalize v2Move
                                Vector2 v2Move = o.Position - spShip.Position + vel;

                                // add engaged
                                stProjectile proj = new stProjectile(this.spShip.Position, angle, v2Move, enProjectileType.Spread, 1.0f);
                                myProjectiles.Add(proj);
                            }
                        }

                        // laser
                        if (currentWeaponPrimary == 2 && weaponNRG > 0.5f)
                        {
                            // bLaserActive is set only here and cleared at the top of the input
                            // block each update, so the beam and its damage exist only in updates
                            // where the laser fires. It needs more than 0.5 energy and costs power
                            // * 0.5 per shot.
                            bLaserActive = true;

                            // get position
                            clsObject2D o = new clsObject2D();
                            o.Position = this.spShip.Position;
                            o.Angle = angle;

                            // sub current
                            weaponNRG -= (float)primaryWeapons[2].power * 0.5f;
                            CheckWeaponNRG();

                            // draw up to bounds
                            for( int x=0; x<800; x+=25 )
                            {
                                // The visible beam is 32 emits spaced 25 units apart out to 800,
                                // scaled by power * 0.25. The damage test further down steps along
                                // the same line in the same 25-unit spacing.
                                o.MoveForward(25.0f);
                                myPS_LASER.BaseScale = primaryWeapons[2].power * 0.25f;
                                myPS_LASER.Position = o.Position;
                                myPS_LASER.Emit(Color.Red);
                            }
                        }

                        // update cool
                        fireTimeOutPrimary = primaryWeapons[currentWeaponPrimary].fireTimeOutReset;
                    }

                    // support cooldown
                    if (fireTimeOutSupport == 0 && supportWeapons[currentWeaponSupport - 3].power > 0)
                    {
                        // missile
                        if (currentWeaponSupport == 3)
                        {
                            // sound
                            objGame.PlaySound("weapon_missile");

                            // Missile damage by support power is 5 at level 1, 2.5 at level 2 and
                            // 5 at level 3. Missiles home from level 2 and also burst into spread
                            // shots on impact at level 3.
                            float fMissileDamage = 0;
                            if (supportWeapons[0].power == 1)
                                fMissileDamage = 5;
                            if (supportWeapons[0].power == 2)
                                fMissileDamage = 2.5f;
                            if (supportWeapons[0].power == 3)
                                fMissileDamage = 5;

                            clsObject2D o = new clsObject2D();
                            o.Position = this.spShip.Position;
                            o.Angle = angle;
                            // Each volley launches two missiles, one turned 45 + 90 degrees left
                            // of the aim and one turned the same amount right, each moved 5 units.
                            // They start travelling backward and outward, while their stored angle
                            // is the aim, so the thrust applied each update bends them forward.
                            o.TurnLeft(45.0f + 90.0f);
                            o.MoveForward(5.0f);

                            // normalize v2Move
                            Vector2 v2Move = o.Position - spShip.Position + vel;

                            // add engaged
                            stProjectile proj = new stProjectile(this.spShip.Position, angle, v2Move, enProjectileType.Missile, fMissileDamage);

                            // add eng
                            myProjectiles.Add(proj);

                            // vib
                            vibrationR = 0.5f;

                            o = new clsObject2D();
                            o.Position = this.spShip.Position;
                            o.Angle = angle;
                            o.TurnRight(45.0f + 90.0f);
                            o.MoveForward(5.0f);

                            // normalize v2Move
                            v2Move = o.Position - spShip.Position + vel;

                            // add engaged
                            proj = new stProjectile(this.spShip.Position, angle, v2Move, enProjectileType.Missile, fMissileDamage);

                            // add eng
                            myProjectiles.Add(proj);

                            // vib
                            vibrationR = 0.5f;
                        }
                        // The support cooldown is reset whenever this check passes, using the slot
                        // at currentWeaponSupport - 3.
                        fireTimeOutSupport = supportWeapons[currentWeaponSupport - 3].fireTimeOutReset;
                    }
                }
                else
                {
                    // Releasing the right stick clears bFiring, which lets energy refill on the
                    // next update.
                    bFiring = false;
                }

                // draw laser
                if (bLaserActive)
                {
                    // The laser sprites are placed 400 units along the aim, half the 800-unit
                    // beam, on each update the laser fires.
                    this.spLaser.Position = this.spShip.Position;
                    this.spLaserGlow.Position = this.spShip.Position;

                    this.spLaser.Angle = angle;
                    this.spLaserGlow.Angle = angle;

                    this.spLaser.MoveForward(400.0f);
                    this.spLaserGlow.MoveForward(400.0f);
                }

                // trail update
                if (vel != Vector2.Zero)
                {
                    // The ship's trail emits whenever vel is not exactly zero.
                    myPS_TRAIL.Position = this.spShip.Position;
                    myPS_TRAIL.Emit(Color.White);
                }

                //
                // left stick
                //
                if (objGame.Controller.StickVelocityLeft > 0.0f)
                {
                    // disable mouse control
                    bMouseControl = false;

                    // get target angle and update
                    Vector2 pos = objGame.Controller.newGamePadState.ThumbSticks.Left;
                    // The left stick sets a target point rather than turning the ship directly.
                    // Stick Y is flipped because screen Y grows downward, then both axes are
                    // scaled to half the viewport, so full deflection reaches from the centre to
                    // the screen edge. On a 1280x720 viewport, stick (1,0) gives an offset of
                    // (640,0).
                    pos.Y *= -1;
                    pos.X *= objGame.GraphicsDevice.Viewport.Width / 2.0f;
                    pos.Y *= objGame.GraphicsDevice.Viewport.Height / 2.0f;

                    // get pos
                    retScreen = myCamera.ScreenPosition(spShip);

                    // add pos
                    retScreen += pos;

                    // bound
                    if (retScreen.X < 0)
                        retScreen.X = 0;
                    // retScreen is the ship's screen position plus the offset, clamped only at
                    // zero, so it can go past the viewport width or height. retGame converts it to
                    // world space as camera X/Y minus (half viewport - retScreen). With the ship
                    // at screen centre (640,360) and offset (640,0), retScreen is (1280,360) and
                    // retGame is the camera position plus (640,0).
                    if (retScreen.Y < 0)
                        retScreen.Y = 0;


                    // update world
                    retGame = new Vector2(myCamera.X - (objGame.GraphicsDevice.Viewport.Width / 2.0f - retScreen.X),
                        myCamera.Y - (objGame.GraphicsDevice.Viewport.Height / 2.0f - retScreen.Y));

                    //
                    // face
                    //
                    if (!spShip.Facing(10.0f, retGame))
                    {
                        // Turning takes two passes: a step of 10 while the ship is not Facing the
                        // target within 10, then a finer step of 2.5 once it is. The second test
                        // sees the result of the first turn in the same update.
                        spShip.Face(10.0f, retGame);
                    }

                    //
                    // tweak
                    //
                    if (spShip.Facing(10.0f, retGame))
                    {
                        spShip.Face(2.5f, retGame);
                    }

                    // limit propell
                    if (objGame.Controller.StickVelocityLeft > 0.5f)
                    {
                        // release propell
                        clsObject2D zo = new clsObject2D();
                        // Thrust applies only above half deflection. The impulse is a quarter of
                        // the stick magnitude along the ship's heading, so a magnitude of 1 adds
                        // 0.25 to vel.
                        zo.Position = this.spShip.Position;
                        zo.Angle = this.spShip.Angle;

                        // fwd
                        zo.MoveForward(objGame.Controller.StickVelocityLeft / 4.0f);

                        // update roid
                        vel += zo.Position - spShip.Position;

                        // luas
                        myPS_SPREAD.Position = spShip.Position;
                        myPS_SPREAD.Emit(new Color(1.0f, 1.0f, 0.5f, 0.25f));
                    }
                }

                /*
                 * 
                 * 
                 *  keyboard
                 * 
                 * 
                 */
                //
                // turn left
                //
                if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.A) ||
                    objGame.Controller.newKeyboardState.IsKeyDown(Keys.Left))
                {
                    // disable mouse control
                    turnVel--;
                    // Each held update adds or subtracts 1 from turnVel. Keyboard turning and the
                    // left stick both clear bMouseControl.
                    bMouseControl = false;
                }

                //
                // turn right
                //
                if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.D) ||
                    objGame.Controller.newKeyboardState.IsKeyDown(Keys.Right))
                {
                    // disable mouse control
                    turnVel++;
                    bMouseControl = false;
                }

                // turn
                this.spShip.Angle += turnVel;
                // turnVel is added to the angle before it is clamped to -10..10 and eased 10%
                // toward zero, so a tap gives a short glide. One press turns by 1, and the
                // following updates turn by 0.9, 0.81 and so on.
                if (turnVel < -10)
                    turnVel = -10;
                if (turnVel > 10)
                    turnVel = 10;
                turnVel = MathHelper.Lerp(turnVel, 0.0f, 0.1f);

                //
                // propell
                //
                if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.W) ||
                    objGame.Controller.newKeyboardState.IsKeyDown(Keys.Up) ||
                    mouseState.RightButton == ButtonState.Pressed)
                {
                    // move placeholder
                    clsObject2D o = new clsObject2D();
                    // W, Up or the right mouse button adds 0.25 along the heading for each held
                    // update. This is the only use of mouseState in this method.
                    o.Position = this.spShip.Position;
                    o.Angle = this.spShip.Angle;
                    o.MoveForward(.25f);

                    // update roid
                    vel += o.Position - spShip.Position;

                    // luas
                    myPS_SPREAD.Position = spShip.Position;
                    myPS_SPREAD.Emit(new Color(1.0f, 1.0f, 0.5f, 0.25f));
                }
            }

            // update fire rate
            fireTimeOutPrimary -= 0.1f;
            // Both cooldowns fall 0.1 per update and are clamped to exactly 0.0, which is what
            // lets the == 0 firing tests pass. A fireTimeOutReset of 2.0 allows a shot about every
            // 20 updates.
            if (fireTimeOutPrimary < 0.0f)
                fireTimeOutPrimary = 0.0f;
            fireTimeOutSupport -= 0.1f;
            if (fireTimeOutSupport < 0.0f)
                fireTimeOutSupport = 0.0f;

            //
            // process projectiles
            //
            for (int i = 0; i < myProjectiles.Count; i++)
            {
                // normal blaster
                if (myProjectiles[i].projectileType == enProjectileType.Shot)
                {
                    // fwd twice for extra trail
                    myProjectiles[i].object2D.Position += myProjectiles[i].velocity / 2;
                    // Shots and spread shots move in two half steps with an emit after each, so
                    // they leave two particles per update while covering one full velocity. Enemy
                    // shots are also Shot projectiles and move the same way.
                    myPS_BLASTER.Position = myProjectiles[i].object2D.Position;
                    myPS_BLASTER.Emit(Color.Yellow);

                    // fwd twice for extra trail
                    myProjectiles[i].object2D.Position += myProjectiles[i].velocity / 2;
                    myPS_BLASTER.Position = myProjectiles[i].object2D.Position;
                    myPS_BLASTER.Emit(Color.Yellow);

                    myPS_TRAIL.Position = myProjectiles[i].object2D.Position;
                    myPS_TRAIL.Emit(Color.White);

                }

                //
                // spread twice double traveling
                //
                if (myProjectiles[i].projectileType == enProjectileType.Spread)
                {
                    // fwd twice for extra trail
                    myProjectiles[i].object2D.Position += myProjectiles[i].velocity / 2;
                    myPS_SPREAD.Position = myProjectiles[i].object2D.Position;
                    myPS_SPREAD.Emit(Color.Green);

                    // fwd twice for extra trail
                    myProjectiles[i].object2D.Position += myProjectiles[i].velocity / 2;
                    myPS_SPREAD.Position = myProjectiles[i].object2D.Position;
                    myPS_SPREAD.Emit(Color.Green);

                    // trail
                    myPS_TRAIL.Position = myProjectiles[i].object2D.Position;
                    myPS_TRAIL.Emit(Color.White);
                }

                //
                //
                // missile
                //
                //
                if (myProjectiles[i].projectileType == enProjectileType.Missile)
                {
                    // always update thruster
                    myPS_TRAIL.Position = myProjectiles[i].object2D.Position;
                    // Each update a missile moves a full velocity, emits exhaust 5 units behind
                    // along its heading, loses 2.5% of its velocity and then gains 0.25 forward.
                    // Speed therefore settles where thrust matches drag: 0.025 of 10 is 0.25, so
                    // about 10 units per update.
                    myPS_TRAIL.Emit(Color.White);

                    // update pos
                    myProjectiles[i].object2D.Position += myProjectiles[i].velocity;

                    // object behind
                    clsObject2D zp = new clsObject2D();
                    zp.Position = myProjectiles[i].object2D.Position;
                    zp.Angle = myProjectiles[i].object2D.Angle;
                    zp.MoveBackward(5.0f);

                    // upgrade missile
                    if (supportWeapons[0].power != 3)
                    {
                        myPS_MISSILE.Position = zp.Position;
                        myPS_MISSILE.Emit(Color.White);
                    }
                    else
                    {
                        myPS_SPREAD.Position = zp.Position;
                        myPS_SPREAD.Emit(new Color(0.0f, 1.0f, 0.0f, 0.25f));
                    }

                    // slow 
                    stProjectile zz = myProjectiles[i];
                    // zz is a working copy of the entry, and its changes are stored back at
                    // myProjectiles[i] at the end of this branch.
                    zz.velocity = Vector2.Lerp(myProjectiles[i].velocity, Vector2.Zero, 0.025f);

                    // normal check
                    if (supportWeapons[0].power > 1)
                    {
                        // curve retarget ex
                        float closest = 5000.0f;
                        // From power 2 the missile picks the nearest enemy closer than 5000 units
                        // with a linear scan and turns toward it with a step of 5 per update. With
                        // no enemies, iClosestEnemy stays -1 and the missile keeps its heading.
                        int iClosestEnemy = -1;

                        // find closest
                        for (int z = 0; z < myEnemies.Count; z++)
                        {
                            // check dist
                            if (Vector2.Distance(myEnemies[z].object2D.Position, zz.object2D.Position) < closest)
                            {
                                closest = Vector2.Distance(myEnemies[z].object2D.Position, zz.object2D.Position);
                                iClosestEnemy = z;
                            }
                        }

                        // face
                        if (iClosestEnemy != -1)
                        {
                            zz.object2D.Face(5.0f, myEnemies[iClosestEnemy].object2D.Position);
                        }
                    }

                    // look forward
                    clsObject2D zzo = new clsObject2D();
                    zzo.Position = zz.object2D.Position;
                    zzo.Angle = zz.object2D.Angle;
                    zzo.MoveForward(0.25f);

                    // update roid
                    zz.velocity += zzo.Position - zz.object2D.Position;

                    myProjectiles[i] = zz;
                }

                // check for out
                if (myCamera.IsOnScreen(myProjectiles[i].object2D) == false)
                {
                    // go away
                    myProjectiles.RemoveAt(i);
                    // A projectile that leaves the camera view is removed, and i is decremented so
                    // the entry that slides into slot i is not skipped.
                    i--;
                }
            }

            // quit to main mainuy
            if (objGame.Controller.newGamePadState.Buttons.Back == ButtonState.Pressed ||
                 objGame.Controller.IsNewKeyPress(Keys.Escape))
            {
                // Back is read as held and Escape as a new press. Quitting needs the screen Active
                // and objGame.CanLoadScreen() true, and outside trial mode the score is checked
                // against the high scores first.
                if (myState == enGameScreenState.Active && objGame.CanLoadScreen())
                {
                    // update hiscore
                    if (!Guide.IsTrialMode)
                        CheckHiScore();

                    // exit
                    myState = enGameScreenState.Dead;
                    MediaPlayer.Stop();
                    if (Guide.IsTrialMode)
                        objGame.LoadScreen("PROMO", typeof(clsGameScreenPromo), null);
                    else
                        objGame.LoadScreen("TITLE", typeof(clsGameScreenTitle), null);
                }
            }

            //
            // update ship vel
            //
            this.spShip.Position += vel;
            // The ship's position advances by vel, then vel loses 2.5% per update, so a single
            // 0.25 thrust carries the ship about 10 units in total (0.25 / 0.025).
            vel = Vector2.Lerp(vel, Vector2.Zero, 0.025f);
            
            //
            // bounds test
            //
            if (this.spShip.Position.X < 0)
            {
                // The ship is kept within 0..960 (32 * 30) on each axis. Reaching an edge pins it
                // there and reverses that velocity component at half strength, so vel.X of 4 into
                // the right edge becomes -2.
                this.spShip.Position = new Vector2(0, this.spShip.Position.Y);
                vel.X *= -0.5f;
            }
            if (this.spShip.Position.X > 32 * 30)
            {
                this.spShip.Position = new Vector2(32 * 30, this.spShip.Position.Y);
                vel.X *= -0.5f;
            }
            if (this.spShip.Position.Y < 0)
            {
                this.spShip.Position = new Vector2(this.spShip.Position.X, 0);
                vel.Y *= -0.5f;
            }
            if (this.spShip.Position.Y > 32 * 30)
            {
                this.spShip.Position = new Vector2(this.spShip.Position.X, 32 * 30);
                vel.Y *= -0.5f;
            }

            // update glow
            this.spShipGlow.Position = this.spShip.Position;
            this.spShipGlow.Angle = this.spShip.Angle;
            this.spShipGlow.Color = new Color(1.0f, 1.0f, 0.0f, 0.5f + (AnarchyEngine.Core.Helpers.Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds, 3.0f) * 0.5f));

            // update systems
            myPS_F.Update(gameTime);
            // All ten particle systems advance once here. Emits made later in this update, in the
            // enemy and collision code, first advance on the next update.
            myPS_FS.Update(gameTime);
            myPS_R.Update(gameTime);
            myPS_SPWN.Update(gameTime);
            myPS_WD.Update(gameTime);
            myPS_BLASTER.Update(gameTime);
            myPS_SPREAD.Update(gameTime);
            myPS_LASER.Update(gameTime);
            myPS_MISSILE.Update(gameTime);
            myPS_TRAIL.Update(gameTime);

            // dec
            vibrationL -= 0.025f;
            // Rumble decays each update, the left motor by 0.025 and the right by 0.1, both
            // floored at zero, and is sent to the pad every active update. A bomb's 2.0 lasts 80
            // updates on the left motor and 20 on the right.
            if (vibrationL < 0.0f)
                vibrationL = 0.0f;
            vibrationR -= 0.1f;
            if (vibrationR < 0.0f)
                vibrationR = 0.0f;
            
            // vib
            GamePad.SetVibration(objGame.Controller.playerIndex, vibrationL, vibrationR);

            //
            // spawn enemies
            //
            spawnTimeOut -= spawnDecrement;

            // check time
            if (spawnTimeOut <= 0 && myEnemies.Count < maxEnemies)
            {
                // cap reset
                spawnTimeOut = 1.0f;

                // multi
                int iSpawnHowMany = 1;

                // default
                enEnemyType spawnType = enEnemyType.Egg;

                // multi spawn
                if (score > 1000 && Random.RandomFloat() > 0.98)
                {
                    // spawnTimeOut falls by spawnDecrement per update and resets to 1.0 on a spawn
                    // tick. Ticks come every 10 updates at the 0.1 maximum and every 100 at the
                    // 0.01 minimum, and only while the list is below maxEnemies. Above 1000
                    // points, 2% of ticks become group spawns sized by RandomInteger(1, maxEnemies
                    // / 2).
                    iSpawnHowMany = Random.RandomInteger(1, maxEnemies / 2);
                    if (score > 2000 && Random.RandomFloat() > 0.5f)
                    {
                        // Above 2000 points, half of group spawns double the count and switch to
                        // swarmers, and half of those switch again to enemy ships.
                        iSpawnHowMany *= 2;
                        spawnType = enEnemyType.Swarmer;

                        if (Random.RandomFloat() > 0.5f)
                        {
                            // score / 5000 is integer division, so from 2001 to 4999 points it
                            // gives 0 and the loop below adds nothing. From 25000 points up it is
                            // capped at 5 ships.
                            iSpawnHowMany = score / 5000;
                            if (iSpawnHowMany > 5)
                                iSpawnHowMany = 5;
                            spawnType = enEnemyType.NMEShip;
                        }
                    }
                    // Each later check overwrites the earlier ones, so the last roll that passes
                    // wins. Above 50000 points a King roll replaces a Queen, which replaces a
                    // Stealer, which replaces the swarmer or ship choice.
                    if (score > 10000 && Random.RandomFloat() > 0.75f)
                    {
                        iSpawnHowMany = 3;
                        spawnType = enEnemyType.Stealer;
                    }
                    if (score > 25000 && Random.RandomFloat() > 0.75f)
                    {
                        iSpawnHowMany = 2;
                        spawnType = enEnemyType.Queen;
                    }
                    if (score > 50000 && Random.RandomFloat() > 0.75f)
                    {
                        iSpawnHowMany = 1;
                        spawnType = enEnemyType.King;
                    }
                }

                //
                // location of egg
                //
                for (int i = 0; i < iSpawnHowMany; i++)
                {
                    // Each spawn rechecks the cap, so a group stops once the list is full.
                    // Positions are RandomFloat times 1024 on each axis. A position within 256
                    // units of the ship is dropped, not retried, so a group can come out smaller.
                    if (myEnemies.Count < maxEnemies)
                    {
                        // get spawn position
                        Vector2 spawnPos = new Vector2(Random.RandomFloat() * (32.0f * 32), Random.RandomFloat() * (32.0f * 32));
                        if (Vector2.Distance(spawnPos, this.spShip.Position) > 256.0f)
                        {
                            // spawn at center of nowhere
                            myEnemies.Add(new stEnemy(spawnPos, 0, Vector2.Zero, spawnType));

                            // update
                            myPS_SPWN.Position = spawnPos;
                            myPS_SPWN.Emit(Color.White);
                            myPS_R.Position = spawnPos;
                            myPS_R.Emit(Color.White);

                            // check on
                            clsObject2D z = new clsObject2D();
                            z.Position = spawnPos;
                            // The spawn sound plays only when the new enemy is on screen, but the
                            // burst effects play either way.
                            if (myCamera.IsOnScreen(z))
                            {
                                objGame.PlaySound("enemy_spawn");
                            }
                        }
                    }
                }
            }

            //
            // update scoreText
            //
            for (int i = 0; i < myScoreText.Count; i++)
            {
                // get
                stScoreText o = myScoreText[i];

                // update
                o.position.Y -= 0.25f;
                // Score texts rise 0.25 and lose 0.01 of timeOut per update. This method never
                // removes them.
                o.timeOut -= 0.01f;
                myScoreText[i] = o;
            }

            //
            // update enemies
            //
            for (int i = 0; i < myEnemies.Count; i++)
            {
                //
                // process snake enemy
                //
                if (myEnemies[i].enemyType == enEnemyType.Snake)
                {
                    // create
                    stEnemy o = myEnemies[i];

                    // process movement
                    o.object2D.Face(1.0f, this.spShip.Position);
                    // Snakes turn toward the ship with a step of 1 and move 2 plus a RandomFloat
                    // units per update. Each tail point moves 10% of the way toward the point
                    // ahead of it, with the first following the head, so the tail trails as a
                    // smoothed chain.
                    o.object2D.MoveForward(2 + Random.RandomFloat());

                    // process tail
                    if (o.tail.Count != 0)
                    {
                        o.tail[0] = Vector2.Lerp(o.tail[0], o.object2D.Position, 0.1f);
                    }
                    for (int z = 1; z < o.tail.Count; z++)
                    {
                        o.tail[z] = Vector2.Lerp(o.tail[z], o.tail[z - 1], 0.1f);
                    }

                    // update
                    myEnemies[i] = o;
                }

                //
                // process vortex
                //
                if (myEnemies[i].enemyType == enEnemyType.Vortex)
                {
                    // create
                    stEnemy o = myEnemies[i];

                    // spin
                    o.object2D.TurnLeft(0.25f);

                    // update
                    o.secondAngle -= 0.5f;
                    // A vortex's lifeTimer grows 0.01 per update. On the update it passes 1.5,
                    // after 150 updates, it adds a snake at its position and removes the first
                    // enemy in the list. At 3.0, after 300 updates, it is removed and the loop
                    // restarts from zero, so enemies before it in the list are updated a second
                    // time this tick.
                    float old = o.lifeTimer;
                    o.lifeTimer += 0.01f;
                    myEnemies[i] = o;

                    // spawn 
                    if (old <= 1.5f && o.lifeTimer >= 1.5f)
                    {
                        // The snake starts at the vortex's position with a heading of RandomFloat
                        // * 360.
                        myEnemies.Add(new stEnemy(myEnemies[i].object2D.Position, Random.RandomFloat() * 360, Vector2.Zero, enEnemyType.Snake));

                        // remove
                        myEnemies.RemoveAt(0);
                    }

                    // remove after 3 seconds of life
                    if (o.lifeTimer >= 3.0f)
                    {
                        // release and start over
                        myEnemies.RemoveAt(i);
                        i = -1;
                        continue;
                    }
                }

                //
                // process egg
                //
                if (myEnemies[i].enemyType == enEnemyType.Egg)
                {
                    //
                    // thrust
                    //
                    myPS_SPREAD.Position = myEnemies[i].object2D.Position;
                    if (Random.RandomFloat() > 0.5f)
                    {
                        myPS_SPREAD.Emit(new Color(0.0f, 0.25f, 0.25f, 0.25f));
                    }

                    //
                    // more than 3 align with the closest
                    //
                    if (score > 100)
                    {
                        // find closest ship
                        Vector2 tempPos = new Vector2(0, 0);

                        // use for bounds
                        float dist = 50000.0f;
                        // Above 100 points, eggs flock. Each egg gets an impulse of RandomFloat /
                        // 10 toward its nearest other egg, and a random damping of at least 1% per
                        // update. With no other egg, tempPos stays (0,0) and the egg drifts toward
                        // the world origin.
                        for (int j = 0; j < myEnemies.Count; j++)
                        {
                            // check for type and range
                            if (myEnemies[j].enemyType == enEnemyType.Egg || myEnemies[j].enemyType == enEnemyType.Egg)
                            {
                                if (Vector2.Distance(myEnemies[i].object2D.Position, myEnemies[j].object2D.Position) < dist && i != j)
                                {
                                    // update
                                    dist = Vector2.Distance(myEnemies[i].object2D.Position, myEnemies[j].object2D.Position);

                                    // save
                                    tempPos = myEnemies[j].object2D.Position;
                                }
                            }
                        }

                        // dummy
                        clsObject2D z = new clsObject2D();
                        z.Position = myEnemies[i].object2D.Position;
                        z.Angle = AnarchyEngine.Core.Helpers.Angles.AngleToTarget(z.Position, tempPos);
                        z.MoveForward(Random.RandomFloat() / 10.0f);

                        // vel
                        stEnemy zy = myEnemies[i];

                        // lerp fwd vel
                        zy.velocity += z.Position - myEnemies[i].object2D.Position;

                        // slow down
                        zy.velocity = Vector2.Lerp(zy.velocity, Vector2.Zero, Random.RandomFloat() * 0.01f + 0.01f);

                        // update velocity
                        zy.object2D.Position += zy.velocity;

                        // Eggs spin 5 per update.
                        zy.object2D.Angle += 5;

                        myEnemies[i] = zy;
                    }
                    else
                    {
                        //
                        // separate a bit
                        //
                        Vector2 tempPos = new Vector2(0, 0);
                        // At 100 points or less, eggs chase the ship instead. The nearest other
                        // egg adds a fixed 0.025 push directly away from it. While deathTimeOut is
                        // above zero the chase angle is turned 180, so eggs back away from the
                        // dead ship.
                        float dist = 5000.0f;
                        for (int j = 0; j < myEnemies.Count; j++)
                        {
                            // check for type and range
                            if (myEnemies[j].enemyType == enEnemyType.Egg && Vector2.Distance(myEnemies[i].object2D.Position, myEnemies[j].object2D.Position) < dist && i != j)
                            {
                                // update
                                dist = Vector2.Distance(myEnemies[i].object2D.Position, myEnemies[j].object2D.Position);

                                // save
                                tempPos = myEnemies[i].object2D.Position - myEnemies[j].object2D.Position;
                                tempPos = Vector2.Normalize(tempPos) * 0.025f;
                            }
                        }

                        //
                        // chase ship
                        //
                        clsObject2D z = new clsObject2D();
                        z.Position = myEnemies[i].object2D.Position;
                        z.Angle = AnarchyEngine.Core.Helpers.Angles.AngleToTarget(z.Position, this.spShip.Position);

                        // ite
                        if (deathTimeOut > 0)
                            z.Angle += 180;

                        // move
                        z.MoveForward(Random.RandomFloat() / 15.0f);

                        // vel
                        stEnemy zy = myEnemies[i];

                        // lerp fwd vel
                        zy.velocity += z.Position - myEnemies[i].object2D.Position;

                        // add sep
                        zy.velocity += tempPos;

                        // slow down
                        zy.velocity = Vector2.Lerp(zy.velocity, Vector2.Zero, Random.RandomFloat() * 0.01f + 0.01f);

                        // update velocity
                        zy.object2D.Position += zy.velocity;

                        // update spin
                        zy.object2D.Angle += 5;

                        myEnemies[i] = zy;
                    }
                }

                //
                // process swarmer
                //
                if (myEnemies[i].enemyType == enEnemyType.Swarmer)
                {
                    //
                    // thrust
                    //
                    myPS_SPREAD.Position = myEnemies[i].object2D.Position;
                    if (Random.RandomFloat() > 0.5f)
                    {
                        myPS_SPREAD.Emit(new Color(0.0f, 0.25f, 0.0f, 0.25f));
                    }

                    //
                    // chase ship
                    //
                    clsObject2D z = new clsObject2D();
                    z.Position = myEnemies[i].object2D.Position;
                    z.Angle = AnarchyEngine.Core.Helpers.Angles.AngleToTarget(z.Position, this.spShip.Position);
                    // Swarmers chase with an impulse of up to RandomFloat / 7 and reverse
                    // direction the same way while the ship is dead.
                    if (deathTimeOut > 0)
                        z.Angle += 180;
                    z.MoveForward(Random.RandomFloat() / 7.0f);

                    // vel
                    stEnemy zy = myEnemies[i];

                    // lerp fwd vel
                    zy.velocity += z.Position - myEnemies[i].object2D.Position;

                    // slow down
                    zy.velocity = Vector2.Lerp(zy.velocity, Vector2.Zero, Random.RandomFloat() * 0.01f + 0.01f);

                    // update velocity
                    zy.object2D.Position += zy.velocity;

                    // wobble
                    Vector2 wobble = zy.object2D.Position;
                    // The wobble adds a cosine of modulated total time to X each update, so all
                    // swarmers and enemy ships sway in step. It shifts position directly and never
                    // enters velocity.
                    wobble.X += (float)Math.Cos(AnarchyEngine.Core.Helpers.Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds, 5.0f) * MathHelper.Pi) * 3.0f;
                    zy.object2D.Position = wobble;

                    // spin
                    zy.object2D.Angle -= 10.0f;

                    // update
                    myEnemies[i] = zy;
                }

                //
                // process enemy ship
                //
                if (myEnemies[i].enemyType == enEnemyType.NMEShip)
                {
                    // turn to ship
                    myEnemies[i].object2D.Face(1.5f, this.spShip.Position);

                    // thrust forward
                    clsObject2D z = new clsObject2D();
                    z.Position = myEnemies[i].object2D.Position;
                    z.Angle = myEnemies[i].object2D.Angle;
                    // Enemy ships turn toward the ship with a step of 1.5 and thrust along their
                    // own heading rather than straight at the ship.
                    z.MoveForward(Random.RandomFloat() / 7.0f);

                    // vel
                    stEnemy zy = myEnemies[i];

                    // lerp fwd vel
                    zy.velocity += z.Position - myEnemies[i].object2D.Position;

                    // slow down
                    zy.velocity = Vector2.Lerp(zy.velocity, Vector2.Zero, Random.RandomFloat() * 0.01f + 0.01f);

                    // update velocity
                    zy.object2D.Position += zy.velocity;

                    // wobble
                    Vector2 wobble = zy.object2D.Position;
                    wobble.X += (float)Math.Cos(AnarchyEngine.Core.Helpers.Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds, 5.0f) * MathHelper.Pi) * 3.0f;
                    zy.object2D.Position = wobble;

                    // update
                    myEnemies[i] = zy;

                    // fire when facing the ship
                    if (zy.object2D.Facing(10.0f, this.spShip.Position) && deathTimeOut == 0 && immuneTimeOut <= 0 && lives > 0 && Random.RandomFloat() > 0.99f)
                    {
                        // sound
                        objGame.PlaySound("weapon_shot");

                        // get position
                        z = new clsObject2D();
                        z.Position = zy.object2D.Position;
                        z.Angle = zy.object2D.Angle;
                        // An enemy ship fires on about 1% of updates while it is Facing the ship
                        // within 10 and the ship is alive, not dying and not immune. The shot
                        // starts 10 units ahead and moves 10 units per update with no ship motion
                        // added. bPlayerOwned set to false means the hit checks test it only
                        // against the player ship.
                        z.MoveForward(10.0f);

                        // direction
                        Vector2 shot = z.Position - zy.object2D.Position;

                        // add enemy owned
                        stProjectile proj = new stProjectile(z.Position, z.Angle, shot, enProjectileType.Shot, 1.0f);
                        proj.bPlayerOwned = false;
                        myProjectiles.Add(proj);
                    }
                }

                //
                // process drone
                //
                if (myEnemies[i].enemyType == enEnemyType.Drone)
                {
                    //
                    // thrust
                    //
                    myPS_SPREAD.Position = myEnemies[i].object2D.Position;
                    if (Random.RandomFloat() > 0.5f)
                    {
                        myPS_SPREAD.Emit(new Color(0.25f, 0.0f, 0.0f, 0.25f));
                    }

                    //
                    // separate a bit
                    //
                    Vector2 tempPos = new Vector2(0, 0);
                    float dist = 5000.0f;
                    for (int j = 0; j < myEnemies.Count; j++)
                    {
                        // check for type and range
                        if (myEnemies[j].enemyType == enEnemyType.Drone && Vector2.Distance(myEnemies[i].object2D.Position, myEnemies[j].object2D.Position) < dist && i != j)
                        {
                            // update
                            dist = Vector2.Distance(myEnemies[i].object2D.Position, myEnemies[j].object2D.Position);

                            // save
                            tempPos = myEnemies[i].object2D.Position - myEnemies[j].object2D.Position;
                            // Drones use the same 0.025 separation from their nearest drone as
                            // low-score eggs do, with a chase impulse of up to RandomFloat / 7.5.
                            tempPos = Vector2.Normalize(tempPos) * 0.025f;
                        }
                    }

                    //
                    // chase ship
                    //
                    clsObject2D z = new clsObject2D();
                    z.Position = myEnemies[i].object2D.Position;
                    z.Angle = AnarchyEngine.Core.Helpers.Angles.AngleToTarget(z.Position, this.spShip.Position);
                    if (deathTimeOut > 0)
                        z.Angle += 180;
                    z.MoveForward(Random.RandomFloat() / 7.5f);

                    // vel
                    stEnemy zy = myEnemies[i];

                    // lerp fwd vel
                    zy.velocity += z.Position - myEnemies[i].object2D.Position;

                    // add sep
                    zy.velocity += tempPos;

                    // slow down
                    zy.velocity = Vector2.Lerp(zy.velocity, Vector2.Zero, Random.RandomFloat() * 0.01f + 0.01f);

                    // update velocity
                    zy.object2D.Position += zy.velocity;

                    // spin
                    zy.object2D.Angle += 5.0f;

                    // update
                    myEnemies[i] = zy;
                }

                //
                // process stealer
                // 
                if (myEnemies[i].enemyType == enEnemyType.Stealer)
                {
                    // remove powerup from db
                    for (int j = 0; j < myPickups.Count; j++)
                    {
                        // check
                        if (Vector2.Distance(myEnemies[i].object2D.Position, myPickups[j].pos) < 32)
                        {
                            // enlarge
                            myPS_SPWN.Position = myPickups[j].pos;
                            // A stealer eats at most one pickup per update, the first within 32
                            // units, leaving a burst where it was.
                            myPS_SPWN.Emit(Color.White);

                            // release
                            myPickups.RemoveAt(j);
                            break;
                        }
                    }

                    // check for zero
                    if (myPickups.Count == 0)
                    {
                        //
                        // chase ship
                        //
                        clsObject2D z = new clsObject2D();
                        z.Position = myEnemies[i].object2D.Position;
                        z.Angle = AnarchyEngine.Core.Helpers.Angles.AngleToTarget(z.Position, this.spShip.Position);
                        if (deathTimeOut > 0)
                            z.Angle += 180;
                        // With no pickups left the stealer chases the ship with an impulse of up
                        // to RandomFloat / 5 and damping of at least 2%. Otherwise it steers to
                        // the nearest pickup at the same rate.
                        z.MoveForward(Random.RandomFloat() / 5.0f);

                        // vel
                        stEnemy zy = myEnemies[i];

                        // lerp fwd vel
                        zy.velocity += z.Position - myEnemies[i].object2D.Position;

                        // slow down
                        zy.velocity = Vector2.Lerp(zy.velocity, Vector2.Zero, Random.RandomFloat() * 0.02f + 0.02f);

                        // update velocity
                        zy.object2D.Position += zy.velocity;

                        // spin
                        zy.object2D.Angle -= 10.0f;

                        // update
                        myEnemies[i] = zy;
                    }
                    else
                    {
                        // process move to powerup
                        Vector2 p = new Vector2(0, 0);
                        float dist = 50000.0f;

                        // find closest
                        for (int j = 0; j < myPickups.Count; j++)
                        {
                            // check
                            if (Vector2.Distance(myEnemies[i].object2D.Position, myPickups[j].pos) < dist)
                            {
                                // save
                                dist = Vector2.Distance(myEnemies[i].object2D.Position, myPickups[j].pos);
                                p = myPickups[j].pos;
                            }
                        }

                        //
                        // chase pos
                        //
                        clsObject2D z = new clsObject2D();
                        z.Position = myEnemies[i].object2D.Position;
                        z.Angle = AnarchyEngine.Core.Helpers.Angles.AngleToTarget(z.Position, p);
                        z.MoveForward(Random.RandomFloat() / 5.0f);

                        // vel
                        stEnemy zy = myEnemies[i];

                        // lerp fwd vel
                        zy.velocity += z.Position - myEnemies[i].object2D.Position;

                        // slow down
                        zy.velocity = Vector2.Lerp(zy.velocity, Vector2.Zero, Random.RandomFloat() * 0.02f + 0.02f);

                        // update velocity
                        zy.object2D.Position += zy.velocity;

                        // spin
                        zy.object2D.Angle -= 10.0f;

                        // update
                        myEnemies[i] = zy;
                    }
                }

                //
                // process queen
                //
                if (myEnemies[i].enemyType == enEnemyType.Queen)
                {
                    //
                    // chase ship
                    //
                    clsObject2D z = new clsObject2D();
                    z.Position = myEnemies[i].object2D.Position;
                    z.Angle = AnarchyEngine.Core.Helpers.Angles.AngleToTarget(z.Position, this.spShip.Position);
                    if (deathTimeOut > 0)
                        z.Angle += 180;
                    // Queens chase slowly at RandomFloat / 10 and spin 2.5 per update. On about 2%
                    // of updates, when there is room under maxEnemies, a queen adds a swarmer at
                    // its position. The new swarmer is appended, so it is processed later in this
                    // same loop.
                    z.MoveForward(Random.RandomFloat() / 10.0f);

                    // vel
                    stEnemy zy = myEnemies[i];

                    // lerp fwd vel
                    zy.velocity += z.Position - myEnemies[i].object2D.Position;

                    // slow down
                    zy.velocity = Vector2.Lerp(zy.velocity, Vector2.Zero, Random.RandomFloat() * 0.02f + 0.02f);

                    // update velocity
                    zy.object2D.Position += zy.velocity;

                    // spin
                    zy.object2D.Angle += 2.5f;

                    // update
                    myEnemies[i] = zy;

                    // process birth
                    if (Random.RandomFloat() > 0.98f && myEnemies.Count < maxEnemies)
                    {
                        // spawn a enemy
                        myEnemies.Add(new stEnemy(myEnemies[i].object2D.Position, 0, Vector2.Zero, enEnemyType.Swarmer));

                        // update
                        myPS_SPWN.Position = myEnemies[i].object2D.Position;
                        myPS_SPWN.Emit(Color.White);
                    }
                }

                //
                // process king
                //
                if (myEnemies[i].enemyType == enEnemyType.King)
                {
                    //
                    // chase ship
                    //
                    clsObject2D z = new clsObject2D();
                    z.Position = myEnemies[i].object2D.Position;
                    z.Angle = AnarchyEngine.Core.Helpers.Angles.AngleToTarget(z.Position, this.spShip.Position);
                    if (deathTimeOut > 0)
                        z.Angle += 180;
                    // Kings creep at RandomFloat / 50, and each axis of velocity is clamped to
                    // -3..3 before damping. spinSpeed grows 0.05 per update and is added to the
                    // angle, so the spin keeps speeding up.
                    z.MoveForward(Random.RandomFloat() / 50.0f);

                    // vel
                    stEnemy zy = myEnemies[i];

                    // inc
                    zy.spinSpeed += 0.05f;

                    // update
                    zy.object2D.Angle += zy.spinSpeed;

                    // lerp fwd vel
                    zy.velocity += z.Position - myEnemies[i].object2D.Position;

                    // bound
                    zy.velocity = Vector2.Clamp(zy.velocity, new Vector2(-3.0f, -3.0f), new Vector2(3.0f, 3.0f));

                    // slow down
                    zy.velocity = Vector2.Lerp(zy.velocity, Vector2.Zero, 0.02f);

                    // update velocity
                    zy.object2D.Position += zy.velocity;

                    // update
                    myEnemies[i] = zy;

                    // vortex when at end of life
                    if (zy.spinSpeed > 25.0f)
                    {
                        // Once spinSpeed passes 25 the king becomes a vortex at its spot: the
                        // vortex is appended, the king removed, and the loop restarts. From zero
                        // spin this takes about 500 updates.
                        myPS_SPWN.Position = myEnemies[i].object2D.Position;
                        myPS_SPWN.Emit(Color.White);
                        myPS_R.Position = myEnemies[i].object2D.Position;
                        myPS_R.Emit(Color.White);

                        // spawn a vortex
                        myEnemies.Add(new stEnemy(myEnemies[i].object2D.Position, 0, Vector2.Zero, enEnemyType.Vortex));

                        // release and start over
                        myEnemies.RemoveAt(i);
                        i = -1;
                        continue;
                    }
                }
            }

            for (int i = 0; i < myPickups.Count; i++)
            {
                // update life
                stPickup p = myPickups[i];
                // Pickups lose 0.0025 life per update, which is 100 updates per 0.25, and spin
                // 0.25 per update with wrapping. The loop breaks after one pickup expires or is
                // collected, so at most one leaves per update and the pickups after it skip aging
                // that update.
                p.life -= 0.0025f;
                p.angle = AnarchyEngine.Core.Helpers.Angles.WrapAngle(p.angle + 0.25f);
                myPickups[i] = p;

                // check for OOB
                if (p.life <= 0.0f)
                {
                    // bye
                    myPickups.RemoveAt(i);
                    break;
                }

                // check for player
                if (p.life >= 0.25f && Vector2.Distance(p.pos, this.spShip.Position) < 32)
                {
                    // nrg
                    weaponNRG += 10.0f;

                    // Collection needs at least 0.25 life left and the ship within 32 units, so a
                    // pickup in its last 100 updates is shown but cannot be taken, though stealers
                    // can still eat it. Every collected pickup first gives 10 energy.
                    if (p.pickUpType == enPickUpType.Primary)
                    {
                        if (!PrimaryMaxed())
                        {
                            // Primary pickups count up to 15, the laser's price. Once PrimaryMaxed
                            // is true they give 25 points instead, which also add to lifeScore.
                            if (pickUpCountPrimary < 15)
                            {
                                pickUpCountPrimary++;
                            }
                        }
                        else
                        {
                            score += 25;
                            lifeScore += 25;

                            // update scoretext
                            myScoreText.Add(new stScoreText(new Vector2(p.pos.X, p.pos.Y - 25), "25"));
                        }
                    }
                    if (p.pickUpType == enPickUpType.Secondary)
                    {
                        if (!SecondaryMaxed())
                        {
                            // Secondary pickups count up to 5, the missile price. Once
                            // SecondaryMaxed is true they give 50 points instead.
                            if (pickUpCountSupport < 5)
                            {
                                pickUpCountSupport++;
                            }
                        }
                        else
                        {
                            score += 50;
                            lifeScore += 50;

                            // update scoretext
                            myScoreText.Add(new stScoreText(new Vector2(p.pos.X, p.pos.Y - 25), "50"));
                        }
                    }
                    if (p.pickUpType == enPickUpType.EnergyBar)
                    {
                        // Energy bars raise weaponNRGMAX by 25 while it is below 150, and give 100
                        // points after that. Starting from 100, two bars give 125 and then 150,
                        // and a third gives points.
                        if (weaponNRGMAX < 150)
                        {
                            weaponNRGMAX += 25;

                            // sound
                            objGame.PlaySound("weapon_upgrade");

                            // voice
                            objGame.PlaySound("voice_energy");

                            // msg
                            messageTimeOut = 3.0f;
                            messageType = enMessageText.energy;
                            messageType2 = enMessageText.upgraded;
                        }
                        else
                        {
                            score += 100;
                            lifeScore += 100;

                            // update scoretext
                            myScoreText.Add(new stScoreText(new Vector2(p.pos.X, p.pos.Y - 25), "100"));
                        }
                    }

                    // enlarge
                    myPS_SPWN.Position = myPickups[i].pos;
                    myPS_SPWN.Emit(Color.White);

                    // release
                    myPickups.RemoveAt(i);

                    // sound
                    objGame.PlaySound("powerup_collect");
                    break;
                }
            }

            //
            // extra life, threshold doubles
            //
            Vector2 sparkPos = this.spShip.Position;
            // extraLifeScore doubles each time the score reaches it, even when lives are already
            // at 5, so a life missed at the cap is never granted later. Only one doubling happens
            // per update, so a large score jump crosses further thresholds on later updates. With
            // a threshold of 10000, reaching 10000 points gives a life and moves the next
            // threshold to 20000.
            if (extraLifeScore <= score)
            {
                // increment
                extraLifeScore *= 2;

                // release
                if (lives < 5)
                {
                    lives++;

                    // sound
                    objGame.PlaySound("bonus_multiplier");

                    // post
                    myScoreText.Add(new stScoreText(new Vector2(sparkPos.X, sparkPos.Y + 25), "Extra Life!"));

                    // msg
                    messageTimeOut = 3.0f;
                    messageType = enMessageText.life;
                    messageType2 = enMessageText.none;
                    objGame.PlaySound("voice_life");
                }
            }

            //
            // extra bomb, threshold doubles
            //
            if (extraBombScore <= score)
            {
                // increment
                extraBombScore *= 2;

                // release
                if (bombCount < 5)
                {
                    // Bombs follow the same doubling rule with their own threshold, capped at 5
                    // bombs.
                    bombCount++;

                    // sound
                    objGame.PlaySound("bonus_multiplier");

                    // post
                    myScoreText.Add(new stScoreText(new Vector2(sparkPos.X, sparkPos.Y + 25), "Extra Bomb!"));

                    // msg
                    messageTimeOut = 3.0f;
                    messageType = enMessageText.bomb;
                    messageType2 = enMessageText.none;
                    objGame.PlaySound("voice_bomb");
                }
            }


            //
            //
            // process ship, laser and enemy collision
            // 
            //

            //
            // merge colliding enemies
            //
            for (int i = 0; i < myEnemies.Count; i++)
            {
                // start over after a change
                bool bRestart = false;

                // recheck
                for (int j = i + 1; j < myEnemies.Count; j++)
                {
                    // process bounds
                    if (Vector2.Distance(myEnemies[i].object2D.Position, myEnemies[j].object2D.Position) < 32 && i != j)
                    {
                        // recheck egg hit egg
                        if (myEnemies[i].enemyType == enEnemyType.Egg && myEnemies[j].enemyType == enEnemyType.Egg && score > 100)
                        {
                            // release drone
                            Vector2 tempPos = new Vector2();
                            tempPos.X = myEnemies[i].object2D.Position.X;
                            tempPos.Y = myEnemies[i].object2D.Position.Y;
                            // Two enemies within 32 units combine into the next type at enemy i's
                            // position. The new enemy is appended at the end of the list.
                            myEnemies.Add(new stEnemy(tempPos, 0, Vector2.Zero, enEnemyType.Drone));

                            // update
                            myPS_SPWN.Position = tempPos;
                            myPS_SPWN.Emit(Color.White);
                            myPS_R.Position = tempPos;
                            myPS_R.Emit(Color.White);

                            // purge
                            myEnemies.Remove(myEnemies[j]);
                            // j is removed before i. Remove deletes the first matching entry, and
                            // since j lies after i, removing it first leaves myEnemies[i] still
                            // naming the enemy at i when it is read.
                            myEnemies.Remove(myEnemies[i]);

                            // check on
                            clsObject2D z = new clsObject2D();
                            z.Position = tempPos;
                            if (myCamera.IsOnScreen(z))
                            {
                                objGame.PlaySound("enemy_spawn");
                            }

                            bRestart = true;
                            break;
                        }
                        // Merge chain: egg + egg gives a drone above 100 points, egg + drone gives
                        // a stealer above 500, egg + stealer gives a queen above 1000, and egg +
                        // queen gives a king above 2500.
                        if ((myEnemies[i].enemyType == enEnemyType.Egg && myEnemies[j].enemyType == enEnemyType.Drone && score > 500) ||
                            (myEnemies[i].enemyType == enEnemyType.Drone && myEnemies[j].enemyType == enEnemyType.Egg && score > 500))
                        {
                            // release stealer
                            Vector2 tempPos = new Vector2();
                            tempPos.X = myEnemies[i].object2D.Position.X;
                            tempPos.Y = myEnemies[i].object2D.Position.Y;
                            myEnemies.Add(new stEnemy(tempPos, 0, Vector2.Zero, enEnemyType.Stealer));

                            // update
                            myPS_SPWN.Position = tempPos;
                            myPS_SPWN.Emit(Color.White);
                            myPS_R.Position = tempPos;
                            myPS_R.Emit(Color.White);

                            // purge
                            myEnemies.Remove(myEnemies[j]);
                            myEnemies.Remove(myEnemies[i]);

                            // check on
                            clsObject2D z = new clsObject2D();
                            z.Position = tempPos;
                            if (myCamera.IsOnScreen(z))
                            {
                                objGame.PlaySound("enemy_spawn");
                            }

                            bRestart = true;
                            break;
                        }
                        if ((myEnemies[i].enemyType == enEnemyType.Egg && myEnemies[j].enemyType == enEnemyType.Stealer && score > 1000) ||
                            (myEnemies[i].enemyType == enEnemyType.Stealer && myEnemies[j].enemyType == enEnemyType.Egg && score > 1000))
                        {
                            // release queen
                            Vector2 tempPos = new Vector2();
                            tempPos.X = myEnemies[i].object2D.Position.X;
                            tempPos.Y = myEnemies[i].object2D.Position.Y;
                            myEnemies.Add(new stEnemy(tempPos, 0, Vector2.Zero, enEnemyType.Queen));

                            // update
                            myPS_SPWN.Position = tempPos;
                            myPS_SPWN.Emit(Color.White);
                            myPS_R.Position = tempPos;
                            myPS_R.Emit(Color.White);

                            // purge
                            myEnemies.Remove(myEnemies[j]);
                            myEnemies.Remove(myEnemies[i]);

                            // check on
                            clsObject2D z = new clsObject2D();
                            z.Position = tempPos;
                            if (myCamera.IsOnScreen(z))
                            {
                                objGame.PlaySound("enemy_spawn");
                            }

                            bRestart = true;
                            break;
                        }
                        if ((myEnemies[i].enemyType == enEnemyType.Egg && myEnemies[j].enemyType == enEnemyType.Queen && score > 2500) ||
                            (myEnemies[i].enemyType == enEnemyType.Queen && myEnemies[j].enemyType == enEnemyType.Egg && score > 2500))
                        {
                            // release king
                            Vector2 tempPos = new Vector2();
                            tempPos.X = myEnemies[i].object2D.Position.X;
                            tempPos.Y = myEnemies[i].object2D.Position.Y;
                            myEnemies.Add(new stEnemy(tempPos, 0, Vector2.Zero, enEnemyType.King));

                            // update
                            myPS_SPWN.Position = tempPos;
                            myPS_SPWN.Emit(Color.White);
                            myPS_R.Position = tempPos;
                            myPS_R.Emit(Color.White);

                            // purge
                            myEnemies.Remove(myEnemies[j]);
                            myEnemies.Remove(myEnemies[i]);

                            // check on
                            clsObject2D z = new clsObject2D();
                            z.Position = tempPos;
                            if (myCamera.IsOnScreen(z))
                            {
                                objGame.PlaySound("enemy_spawn");
                            }

                            bRestart = true;
                            break;
                        }
                    }
                }

                // start over
                if (bRestart)
                {
                    // A merge restarts the whole pass at i = 0 (-1 then continue), so the contact,
                    // laser and projectile checks run against the changed list. One update can
                    // restart the pass many times.
                    i = -1;
                    continue;
                }

                // default
                bool bCollide = false;

                // proj trap
                if (Vector2.Distance(myEnemies[i].object2D.Position, this.spShip.Position) < 32)
                {
                    // Contact means an enemy within 32 units of the ship's centre, or for snakes
                    // any tail point within 32 units. bCollide only matters when the ship is
                    // vulnerable. Otherwise the enemy goes on to the laser and projectile checks.
                    bCollide = true;
                }

                // snake go boom
                if (myEnemies[i].enemyType == enEnemyType.Snake)
                {
                    // tail search
                    for (int j = 0; j < myEnemies[i].tail.Count; j++)
                    {
                        // check
                        if (Vector2.Distance(myEnemies[i].tail[j], this.spShip.Position) < 32)
                        {
                            bCollide = true;
                        }
                    }
                }

                // check immune
                if (deathTimeOut == 0 && immuneTimeOut <= 0)
                {
                    // process collision
                    if (bCollide && lives != 0)
                    {
                        //
                        // shields
                        //
                        shieldPower -= ((int)myEnemies[i].enemyType + 1);
                        // Contact costs shield equal to the enemy kind's enum value plus one, so
                        // kinds later in enEnemyType hit harder. The warning fires when the shield
                        // ends up above 0 and no higher than 1.
                        if (shieldPower <= 1.0f && (shieldPower > 0.0f))
                        {
                            // sound
                            objGame.PlaySound("weapon_upgrade");

                            // voice
                            objGame.PlaySound("voice_shields");

                            // msg
                            messageTimeOut = 3.0f;
                            messageType = enMessageText.shields;
                            messageType2 = enMessageText.critical;
                        }

                        // process death
                        if (shieldPower <= 0)
                        {
                            // bang
                            deathTimeOut = 5.0f;
                            // deathTimeOut of 5.0 starts the 250-update sequence above. A life is
                            // lost, spawnDeaths feeds the adaptive spawn rate, stored pickups are
                            // lost and shields refill to 4.0. Multiplier and lifeScore reset only
                            // when the sequence ends.
                            lives--;

                            // inc
                            spawnDeaths++;

                            // turn off laser
                            bLaserActive = false;
                            bFiring = false;
                            bLaserActive = false;

                            // reset pickups
                            pickUpCountPrimary = 0;
                            pickUpCountSupport = 0;

                            // shield
                            shieldPower = 4.0f;

                            // sound
                            objGame.PlaySound("bang_medium");

                            // create scoretext
                            myScoreText.Add(new stScoreText(this.spShip.Position, HitMessages[Random.RandomInteger(0, HitMessages.Count - 1)]));

                            // explode pretty
                            Color c = new Color(Random.RandomFloat(), Random.RandomFloat(), Random.RandomFloat());
                            // Emit(c, 5) is the ship's death burst. A survived hit passes the
                            // enemy kind's value instead.
                            myPS_F.Position = this.spShip.Position;
                            myPS_F.Emit(c, 5);
                            myPS_FS.Position = this.spShip.Position;
                            myPS_FS.Emit(c);
                            myPS_R.Position = this.spShip.Position;
                            myPS_R.Emit(Color.White);

                            // vib
                            vibrationL = 1.0f;
                            vibrationR = 1.0f;

                            // continue processing
                            // DEAD!!!
                        }
                        else
                        {
                            // explode pretty
                            Color c = new Color(Random.RandomFloat(), Random.RandomFloat(), Random.RandomFloat());
                            myPS_F.Position = this.spShip.Position;
                            myPS_F.Emit(c, (int)myEnemies[i].enemyType + 1);
                            myPS_FS.Position = this.spShip.Position;
                            myPS_FS.Emit(c);
                            myPS_R.Position = this.spShip.Position;
                            myPS_R.Emit(Color.White);

                            // vib
                            vibrationL = 1.0f;
                            // A survived hit only shakes the pad and plays a small bang. The ship
                            // gains no immunity, so for non-snake enemies it is their removal
                            // below that prevents a repeat hit.
                            vibrationR = 1.0f;

                            // sound
                            objGame.PlaySound("bang_small");
                        }

                        // snakes release once
                        if (myEnemies[i].enemyType != enEnemyType.Snake)
                        {
                            // release
                            myEnemies.RemoveAt(i);
                        }

                        // start over
                        i = -1;
                        // Snakes survive contact and can hit again once immunity ends. Other types
                        // die on contact. The restart re-scans after any collision, and only a
                        // death (deathTimeOut) stops a snake from hitting again on the rescan.
                        continue;
                    }
                }

                // check vortex
                if (myEnemies[i].enemyType != enEnemyType.Vortex)
                {
                    // check laser
                    if (bLaserActive)
                    {
                        // get position
                        clsObject2D o = new clsObject2D();
                        o.Position = this.spShip.Position;
                        // The laser damage test uses the current right stick angle and samples 32
                        // points 25 units apart, from the ship out to 775. An enemy near the beam
                        // can lie within several samples and takes damage at each one. Vortexes
                        // skip both the laser and the projectile checks.
                        o.Angle = objGame.Controller.StickAngleRight;

                        // step along the beam till end of screen
                        for (int j = 0; j < 800; j += 25)
                        {
                            // target
                            if (Vector2.Distance(myEnemies[i].object2D.Position, o.Position) < 32)
                            {
                                // release debris
                                Vector2 deb = myEnemies[i].object2D.Position;

                                // get score
                                int iScore = 0;
                                if (myEnemies[i].enemyType == enEnemyType.Swarmer)
                                    iScore = 5;
                                if (myEnemies[i].enemyType == enEnemyType.Egg)
                                    iScore = 10;
                                if (myEnemies[i].enemyType == enEnemyType.Drone)
                                    iScore = 25;
                                if (myEnemies[i].enemyType == enEnemyType.Stealer)
                                    iScore = 50;
                                if (myEnemies[i].enemyType == enEnemyType.Queen)
                                    iScore = 100;
                                if (myEnemies[i].enemyType == enEnemyType.King)
                                    iScore = 250;
                                // Kill values before the multiplier are swarmer 5, egg 10, drone
                                // 25, stealer 50, queen 100, NMEShip 150 and king 250. Snake is
                                // not in this table, so a laser snake kill scores 0.
                                if (myEnemies[i].enemyType == enEnemyType.NMEShip)
                                    iScore = 150;

                                // multiplier
                                iScore *= multiplier;

                                // hit
                                stEnemy zy = myEnemies[i];

                                //
                                // gate this only by diff level
                                // 
                                zy.hitPoints -= 0.2f * primaryWeapons[2].power;
                                // Each laser sample within 32 units removes 0.2 * power hit
                                // points, which is 0.6 per sample at power 3.
                                myEnemies[i] = zy;

                                // check
                                if (zy.hitPoints <= 0)
                                {
                                    // update
                                    score += iScore;
                                    lifeScore += iScore;
                                    // Laser kills raise the multiplier once lifeScore reaches 1000
                                    // * multiplier, while projectile kills use 500 * multiplier.
                                    // At multiplier 2 a laser queen kill scores 200, and the
                                    // multiplier becomes 3 when lifeScore reaches 2000, after
                                    // which lifeScore resets to 0.
                                    if (lifeScore >= 1000 * multiplier)
                                    {
                                        // reset
                                        lifeScore = 0;
                                        multiplier++;

                                        // sound
                                        objGame.PlaySound("bonus_multiplier");

                                        // message
                                        myScoreText.Add(new stScoreText(new Vector2(deb.X, deb.Y + 25), "Multiplier X " + multiplier.ToString()));
                                    }

                                    // update scoretext
                                    myScoreText.Add(new stScoreText(new Vector2(deb.X, deb.Y - 25), iScore.ToString()));

                                    // debris
                                    Color lc = new Color(Random.RandomFloat(), Random.RandomFloat(), Random.RandomFloat());
                                    myPS_F.Position = deb;
                                    myPS_F.Emit(lc, (int)myEnemies[i].enemyType + 1);
                                    myPS_FS.Position = deb;
                                    myPS_FS.Emit(lc);
                                    myPS_R.Position = deb;
                                    myPS_R.Emit(Color.White);

                                    // spawn powerups
                                    if (insideGrid(deb))
                                    {
                                        // random pickup
                                        if (myEnemies[i].enemyType == enEnemyType.Drone && Random.RandomFloat() > PICKUPCHANCE)
                                        {
                                            myPickups.Add(new stPickup(deb, enPickUpType.Primary));
                                        }

                                        if (myEnemies[i].enemyType == enEnemyType.Stealer && Random.RandomFloat() > PICKUPCHANCE)
                                        {
                                            myPickups.Add(new stPickup(deb, enPickUpType.Secondary));
                                        }

                                        if (myEnemies[i].enemyType == enEnemyType.Queen && Random.RandomFloat() > 0.0f)
                                        {
                                            myPickups.Add(new stPickup(deb, enPickUpType.EnergyBar));
                                        }
                                    }

                                    // release
                                    myEnemies.RemoveAt(i);
                                    // Laser kills count in spawnKills. Index i is no longer valid
                                    // after the removal above, so the sample loop breaks and the
                                    // pass restarts.
                                    objGame.PlaySound("bang_small");

                                    // update database
                                    spawnKills++;

                                    // vib
                                    vibrationL = 0.25f;
                                    // update
                                    bRestart = true;
                                    break;
                                }

                                //
                                // wave
                                // 
                                myPS_WD.Position = deb;
                                // A laser sample that hits without killing shows a red splash at a
                                // random angle and plays the collide sound, once per sample in
                                // range.
                                myPS_WD.Emit(new Color(1.0f, 0.0f, 0.0f, 0.25f), Random.RandomFloat() * 360.0f);
                                objGame.PlaySound("weapon_collide");
                            }

                            // jump
                            o.MoveForward(25.0f);
                        }

                        // start over
                        if (bRestart)
                        {
                            i = -1;
                            continue;
                        }
                    }

                    // check player projectile
                    for (int j = 0; j < myProjectiles.Count; j++)
                    {
                        // enemy fire
                        if (!myProjectiles[j].bPlayerOwned && Vector2.Distance(this.spShip.Position, myProjectiles[j].object2D.Position) < 32 && deathTimeOut == 0 && immuneTimeOut <= 0)
                        {
                            // Enemy shots are tested against the ship only here, inside the
                            // per-enemy loop, and only while the ship is vulnerable. Each one
                            // costs 1 shield and is removed.
                            myPS_WD.Position = this.spShip.Position;
                            myPS_WD.Emit(new Color(1.0f, 1.0f, 0.0f, 0.25f), myProjectiles[j].object2D.Angle + 180.0f);
                            objGame.PlaySound("weapon_collide");

                            // remove                        
                            myProjectiles.RemoveAt(j);

                            //
                            // shields
                            //
                            shieldPower--;
                            if (shieldPower <= 1.0f && (shieldPower > 0.0f))
                            {
                                // sound
                                objGame.PlaySound("weapon_upgrade");

                                // voice
                                objGame.PlaySound("voice_shields");

                                // msg
                                messageTimeOut = 3.0f;
                                messageType = enMessageText.shields;
                                messageType2 = enMessageText.critical;
                            }

                            // process death
                            if (shieldPower <= 0)
                            {
                                // bang
                                deathTimeOut = 5.0f;
                                // This is the same death sequence as contact.
                                lives--;
                                spawnDeaths++;

                                // turn off laser
                                bLaserActive = false;
                                bFiring = false;
                                bLaserActive = false;

                                // reset pickups
                                pickUpCountPrimary = 0;
                                pickUpCountSupport = 0;

                                // shield
                                shieldPower = 4.0f;

                                // sound
                                objGame.PlaySound("bang_medium");

                                // create scoretext
                                myScoreText.Add(new stScoreText(this.spShip.Position, HitMessages[Random.RandomInteger(0, HitMessages.Count - 1)]));

                                // explode pretty
                                Color lc = new Color(Random.RandomFloat(), Random.RandomFloat(), Random.RandomFloat());
                                myPS_F.Position = this.spShip.Position;
                                myPS_F.Emit(lc, 5);
                                myPS_FS.Position = this.spShip.Position;
                                myPS_FS.Emit(lc);
                                myPS_R.Position = this.spShip.Position;
                                myPS_R.Emit(Color.White);

                                // vib
                                vibrationL = 1.0f;
                                vibrationR = 1.0f;
                            }

                            // After RemoveAt(j), j can point past the end of the list. Breaking
                            // here stops the snake tail check below from reading myProjectiles[j]
                            // outside the list.
                            if (j >= myProjectiles.Count)
                                break;
                        }

                        // player
                        else if (myProjectiles[j].bPlayerOwned && Vector2.Distance(myEnemies[i].object2D.Position, myProjectiles[j].object2D.Position) < 32)
                        {
                            // score
                            Vector2 deb = myEnemies[i].object2D.Position;

                            // get score
                            int iScore = 0;
                            // Projectile scoring uses the laser table plus 10 for a snake. iScore
                            // is multiplied before the kill test.
                            if (myEnemies[i].enemyType == enEnemyType.Swarmer)
                                iScore = 5;
                            if (myEnemies[i].enemyType == enEnemyType.Egg)
                                iScore = 10;
                            if (myEnemies[i].enemyType == enEnemyType.Drone)
                                iScore = 25;
                            if (myEnemies[i].enemyType == enEnemyType.Stealer)
                                iScore = 50;
                            if (myEnemies[i].enemyType == enEnemyType.Queen)
                                iScore = 100;
                            if (myEnemies[i].enemyType == enEnemyType.King)
                                iScore = 250;
                            if (myEnemies[i].enemyType == enEnemyType.Snake)
                                iScore = 10;
                            if (myEnemies[i].enemyType == enEnemyType.NMEShip)
                                iScore = 150;

                            // multiplier
                            iScore *= multiplier;

                            // hit
                            stEnemy zy = myEnemies[i];

                            //
                            // gate this only by diff level
                            // 
                            zy.hitPoints -= myProjectiles[j].damage;

                            // push back ?
                            if (zy.enemyType != enEnemyType.King)
                                zy.velocity += myProjectiles[j].velocity / 5.0f;
                            // Each hit subtracts the projectile's damage and, for every kind
                            // except the king, pushes the enemy by a fifth of the projectile's
                            // velocity. A shot moving 10 units per update adds 2.
                            myEnemies[i] = zy;

                            // check
                            if (zy.hitPoints <= 0)
                            {
                                // update
                                score += iScore;
                                lifeScore += iScore;
                                // At multiplier 1, 500 points of kills since the last reset raise
                                // the multiplier to 2, and lifeScore starts again from 0.
                                if (lifeScore >= 500 * multiplier)
                                {
                                    // reset
                                    lifeScore = 0;
                                    multiplier++;

                                    // sound
                                    objGame.PlaySound("bonus_multiplier");

                                    // message
                                    myScoreText.Add(new stScoreText(new Vector2(deb.X, deb.Y + 25), "Multiplier X " + multiplier.ToString()));
                                }

                                // update scoretext
                                myScoreText.Add(new stScoreText(new Vector2(deb.X, deb.Y - 25), iScore.ToString()));

                                // debris
                                Color lc = new Color(Random.RandomFloat(), Random.RandomFloat(), Random.RandomFloat());
                                myPS_F.Position = deb;
                                myPS_F.Emit(lc, (int)myEnemies[i].enemyType + 1);
                                myPS_FS.Position = deb;
                                myPS_FS.Emit(lc);
                                myPS_R.Position = deb;
                                myPS_R.Emit(Color.White);

                                // spawn powerups
                                if (insideGrid(deb))
                                {
                                    // random pickup
                                    if (myEnemies[i].enemyType == enEnemyType.Drone && Random.RandomFloat() > PICKUPCHANCE)
                                    {
                                        myPickups.Add(new stPickup(deb, enPickUpType.Primary));
                                    }

                                    if (myEnemies[i].enemyType == enEnemyType.Stealer && Random.RandomFloat() > PICKUPCHANCE)
                                    {
                                        myPickups.Add(new stPickup(deb, enPickUpType.Secondary));
                                    }

                                    if (myEnemies[i].enemyType == enEnemyType.Queen && Random.RandomFloat() > 0.0f)
                                    {
                                        myPickups.Add(new stPickup(deb, enPickUpType.EnergyBar));
                                    }
                                }

                                // release
                                objGame.PlaySound("bang_small");
                                if (myEnemies[i].enemyType != enEnemyType.Snake)
                                {
                                    myEnemies.RemoveAt(i);
                                    spawnKills++;
                                }
                                else
                                {
                                    // A killed snake that still has tail points stays in the list.
                                    // It loses its last tail point and returns to 2 hit points, so
                                    // it takes one more kill per tail point, and each of those
                                    // kills scores. It counts in spawnKills only when it dies with
                                    // no tail left.
                                    if (myEnemies[i].tail.Count != 0)
                                    {
                                        zy = myEnemies[i];
                                        zy.hitPoints = 2;
                                        zy.tail.RemoveAt(myEnemies[i].tail.Count - 1);
                                        myEnemies[i] = zy;
                                    }
                                    else
                                    {
                                        myEnemies.RemoveAt(i);
                                        spawnKills++;
                                    }
                                }
                                // vib
                                vibrationL = 0.25f;
                            }

                            //
                            // wave
                            // 
                            myPS_WD.Position = deb;
                            myPS_WD.Emit(new Color(1.0f, 1.0f, 0.0f, 0.25f), myProjectiles[j].object2D.Angle + 180.0f);
                            objGame.PlaySound("weapon_collide");

                            // At missile power 3 a hit releases eight spread shots at 45-degree
                            // steps, each moving 10 units per update. They are appended before the
                            // missile is removed, so RemoveAt(j) still deletes the missile at
                            // index j.
                            if (supportWeapons[0].power == 3 && myProjectiles[j].projectileType == enProjectileType.Missile)
                            {
                                for (int k = 0; k < 360; k += 45)
                                {
                                    // dummy obj
                                    clsObject2D zobj = new clsObject2D();
                                    zobj.Position = myProjectiles[j].object2D.Position;
                                    zobj.Angle = k;
                                    zobj.MoveForward(10.0f);

                                    // normalize mouse
                                    Vector2 zmouse = zobj.Position - myProjectiles[j].object2D.Position;

                                    // add engaged
                                    stProjectile zproj = new stProjectile(myProjectiles[j].object2D.Position, this.spShip.Angle, zmouse, enProjectileType.Spread, 1.0f);
                                    myProjectiles.Add(zproj);
                                }
                            }

                            // remove                        
                            myProjectiles.RemoveAt(j);

                            // out of loop
                            bRestart = true;
                            // One player projectile hit ends this enemy's projectile scan and
                            // restarts the pass from the first enemy.
                            break;
                        }

                        //
                        // check snakes tail hits
                        //
                        if (myEnemies[i].enemyType == enEnemyType.Snake)
                        {
                            for (int k = 0; k < myEnemies[i].tail.Count; k++)
                            {
                                // A shot that touches a snake's tail is absorbed without damage:
                                // the projectile is removed and the pass restarts.
                                if (Vector2.Distance(myEnemies[i].tail[k], myProjectiles[j].object2D.Position) < 32)
                                {
                                    // hit it
                                    myPS_WD.Position = myProjectiles[j].object2D.Position;
                                    myPS_WD.Emit(new Color(1.0f, 1.0f, 0.0f, 0.25f), myProjectiles[j].object2D.Angle + 180.0f);
                                    objGame.PlaySound("weapon_collide");

                                    // remove                        
                                    myProjectiles.RemoveAt(j);
                                    bRestart = true;
                                    break;
                                }
                            }

                            // out of loop
                            if (bRestart)
                                break;
                        }
                    }

                    // start over
                    if (bRestart)
                    {
                        // Any projectile removal or kill in this pass restarts it from i = 0, so
                        // list indices stay valid only within a single pass.
                        i = -1;
                        continue;
                    }
                }
            }
        }
    }
}
