#region Using Directives

using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
#if !MAC_OS
using Microsoft.Xna.Framework.GamerServices;
#endif
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using AnarchyEngine.Core;
using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.Sprites;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Particles;

using Random = AnarchyEngine.Core.Helpers.Random;

#endregion

namespace Nebulon.GameScreens
{
    public partial class clsGameScreenPlay_Classic : clsGameScreen2D, iGameScreenPlay_Classic
    {

#region clsGameScreenPlay_Classic Specific Stuff

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (Guide.IsTrialMode)
            {
                demoTime = demoTime.Add(gameTime.ElapsedGameTime);
                if (demoTime.Minutes >= 4 && myState == enGameScreenState.Active)
                {
                    myState = enGameScreenState.Finished;
                    MediaPlayer.Stop();
                    objGame.LoadScreen("PROMO", typeof(clsGameScreenPromo), null);
                }
            }

            if (objGame.Controller.newGamePadState.DPad.Down != ButtonState.Pressed || objGame.Controller.oldGamePadState.DPad.Down == ButtonState.Pressed)
                objGame.Controller.IsNewKeyPress(Keys.F1);

            if (!objGame.Controller.Connected || !objGame.IsActive)
            {
                if (lives > 0)
                {
                    if (this.State == enGameScreenState.Active) //checking to make sure not defeated or in trial end
                        this.State = enGameScreenState.Paused;
                }
            }

            if( RankAlpha > 0.25f )
            {
                RankAlpha -= 0.01f;
            }

            

            if (myEnemies.Count > maxEnemies)
            {
                this.myPS_SPWN.Position = myEnemies[myEnemies.Count - 1].object2D.Position;
                this.myPS_SPWN.Emit(Color.White);
                this.myPS_R.Position = myEnemies[myEnemies.Count - 1].object2D.Position;
                this.myPS_R.Emit(Color.White);
                myEnemies.RemoveAt(myEnemies.Count - 1);
            }


            if( (objGame.Controller.newGamePadState.Buttons.Start == ButtonState.Pressed && objGame.Controller.oldGamePadState.Buttons.Start == ButtonState.Released) || objGame.Controller.IsNewKeyPress(Keys.P))
            {
                if (lives > 0)
                {
                    if (this.State == enGameScreenState.Active)
                    {
                        this.State = enGameScreenState.Paused;
                    }
                    
                    else if (this.State == enGameScreenState.Paused)
                    {
                        this.State = enGameScreenState.Active;
                    }   
                }
            }

            if (this.State == enGameScreenState.Paused)
                return;

            MouseState ms = Mouse.GetState();

            retScreenOld = retScreen;
            float fScreenX = objGame.GraphicsDevice.Viewport.Width / 2f;
            float fScreenY = objGame.GraphicsDevice.Viewport.Height / 2f;


            if (retScreen != retScreenOld)
                bMouseControl = true;


            if (bMouseControl)
            {
                if (!spShip.Facing(10, retGame))
                    spShip.Face(10f, retGame);

                if (spShip.Facing(10, retGame))
                    spShip.Face(2.5f, retGame);
            }

            messageTimeOut -= .02f;
            if (messageTimeOut < 0) messageTimeOut = 0;            

            spawnAdaptive -= .015f;
            if( spawnAdaptive <= 0  && lives > 0)
            {


                spawnAdaptive = 5;
                double dDifference = .5f - ( 1 / ( ( spawnKills + 1 ) / ( spawnDeaths * 3 + 1 ) ) );
                dDifference *= 0.035f / 20;
                
                spawnDeaths = 0;
                spawnKills = 0;

                spawnDecremOld = spawnDecrement;

                if( dDifference < 0 )
                    dDifference /= 2;

                spawnDecrement = spawnDecrement + (float) dDifference;

                if (spawnDecrement < 0.01f )
                    spawnDecrement = 0.01f;
                if( spawnDecrement > 0.1f )
                    spawnDecrement = 0.1f;

                maxEnemies = (int) (spawnDecrement * 500 ) + 4;
                RankCalculator = maxEnemies;
                if( maxEnemies > 20 )
                    maxEnemies = 20;
            }

            
            if(immuneTimeOut > 0)
                immuneTimeOut -= 0.005f;


            if( weaponNRG < weaponNRGMAX && !bFiring )
            {
                weaponNRG += 0.25f;
            }

            if (weaponNRG > weaponNRGMAX)
            {
                weaponNRG = weaponNRGMAX;
            }

            if (shieldPower < 4)
            {
                shieldPower = shieldPower + 0.0025f;
            }

            myClouds.Update(gameTime);
            myDust.Update(gameTime);

            //Switching Plasma / Laser / Blaster

            if ((objGame.Controller.newGamePadState.Buttons.LeftShoulder == ButtonState.Pressed && objGame.Controller.oldGamePadState.Buttons.LeftShoulder == ButtonState.Released)
            || objGame.Controller.IsNewKeyPress(Keys.Tab) )
            {
                bool bFound = false;
                while (!bFound)
                {
                    currentWeaponPrimary = currentWeaponPrimary + 1;
                    if (currentWeaponPrimary >= primaryWeapons.Count)
                        currentWeaponPrimary = 0;
                    if (primaryWeapons[currentWeaponPrimary].power > 0)
                        bFound = true;
                }
            }

            //bombs

            if ((objGame.Controller.newGamePadState.Buttons.B == ButtonState.Pressed && objGame.Controller.oldGamePadState.Buttons.B == ButtonState.Released) || objGame.Controller.IsNewKeyPress(Keys.Space))
            {
				if (bombCount > 0 && lives > 0)
				{
					vibrationR = 2f;
					vibrationL = 2f;

					for (int i = 0; i < myEnemies.Count; i++)
					{
						Vector2 v2Enemy = myEnemies[i].object2D.Position;
                        if (insideGrid(v2Enemy))
                        {
                            if( myEnemies[i].enemyType == enEnemyType.Drone )
                            {
                                if (Random.RandomFloat() > PICKUPCHANCE)
                                    myPickups.Add(new stPickup(v2Enemy, enPickUpType.Primary));
                            }
                            if (myEnemies[i].enemyType == enEnemyType.Stealer)
                            {
                                if (Random.RandomFloat() > PICKUPCHANCE)
                                    myPickups.Add(new stPickup(v2Enemy, enPickUpType.Secondary));
                            }
                            if (myEnemies[i].enemyType == enEnemyType.Queen )
                            {
                                if (Random.RandomFloat() > 0f)
                                    myPickups.Add(new stPickup(v2Enemy, enPickUpType.EnergyBar));
                            }
                        }

						Color cRand = new Color(Random.RandomFloat(), Random.RandomFloat(), Random.RandomFloat(), 1f);

						myPS_F.Position = v2Enemy;
						myPS_F.Emit(cRand, (int)myEnemies[i].enemyType + 1);
						myPS_FS.Position = v2Enemy;
						myPS_FS.Emit(cRand);
						myPS_R.Position = v2Enemy;
						myPS_R.Emit(Color.White);
					}
					myEnemies.Clear();
					bombCount--;
					objGame.PlaySound("bang_medium");
				}
			}
            

            myCamera.Position = Vector2.Lerp(myCamera.Position + vel * 1, spShip.Position, 0.05f);


            if( deathTimeOut > 0 || lives == 0 )
			{
				float fOldDeathTimeOut = deathTimeOut;
				deathTimeOut -= 0.02f;

				if( deathTimeOut <= 3 && fOldDeathTimeOut >= 3 )
				{
					if (lives > 0)
					{
						objGame.PlaySound("voice_get_ready");
					}
					if (lives == 0)
					{
						objGame.PlaySound("voice_gameover");
					}
				}
				
                if (deathTimeOut < 0)
                {
                    deathTimeOut = 0;
					immuneTimeOut = 1f;
					multiplier = 1;
					lifeScore = 0;

					if (lives > 0)
					{
						myPS_R.Position = spShip.Position;
						myPS_R.Emit(Color.White);

						myPS_SPWN.Position = spShip.Position;
						myPS_SPWN.Emit(Color.White);
					}

                    if (lives == 0)
                    {
                        if (objGame.Controller.newGamePadState.Buttons.A == ButtonState.Pressed)
                        {
                            if (!Guide.IsTrialMode)
                                CheckHiScore();
							myState = enGameScreenState.Finished;
							MediaPlayer.Stop();
							if (Guide.IsTrialMode)
								objGame.LoadScreen("PROMO", typeof(clsGameScreenPromo), null);
							else
								objGame.LoadScreen("TITLE", typeof(clsGameScreenTitle), null);
						}
					}

				}
				
            }

			if (deathTimeOut == 0 && lives != 0)
			{




                if ((objGame.Controller.newGamePadState.Buttons.X == ButtonState.Pressed && objGame.Controller.oldGamePadState.Buttons.X == ButtonState.Released)
                || objGame.Controller.IsNewKeyPress(Keys.X))
                {
                    //tools
                    if (pickUpCountPrimary >= 15 && primaryWeapons[2].power < 3)
                    {
                        currentWeaponPrimary = 2;
                        stWeapon st = primaryWeapons[2];
                        st.power += 1;
                        primaryWeapons[2] = st;
                        pickUpCountPrimary -= 15;
                        objGame.PlaySound("weapon_upgrade");
                        messageTimeOut = 3;
                        messageType = enMessageText.laser;
                        messageType2 = st.power == 1 ? enMessageText.unlocked : enMessageText.upgraded;
                        if (st.power == 1)
                            objGame.PlaySound("voice_laser_unlocked");
                        else
                            objGame.PlaySound("voice_laser_upgraded");

                    }

                    if (pickUpCountPrimary >= 10 && primaryWeapons[1].power < 3)
                    {
                        currentWeaponPrimary = 1;
                        stWeapon st = primaryWeapons[1];
                        st.power += 1;
                        primaryWeapons[1] = st;
                        pickUpCountPrimary -= 10;
                        objGame.PlaySound("weapon_upgrade");
                        messageTimeOut = 3;
                        messageType = enMessageText.plasma;
                        messageType2 = st.power == 1 ? enMessageText.unlocked : enMessageText.upgraded;
                        if (st.power == 1)
                            objGame.PlaySound("voice_plasma_unlocked");
                        else
                            objGame.PlaySound("voice_plasma_upgraded");

                    }

                    if (pickUpCountPrimary >= 5 && primaryWeapons[0].power < 3)
                    {
                        currentWeaponPrimary = 0;
                        stWeapon st = primaryWeapons[0];
                        st.fireTimeOutReset -= 0.5f;
                        st.power += 1;
                        primaryWeapons[0] = st;
                        pickUpCountPrimary -= 5;
                        objGame.PlaySound("weapon_upgrade");
                        messageTimeOut = 3;
                        messageType = enMessageText.blaster;
                        messageType2 = enMessageText.upgraded;
                        objGame.PlaySound("voice_blaster_upgraded");
                    }
                }

                //support

                if ((objGame.Controller.newGamePadState.Buttons.Y == ButtonState.Pressed && objGame.Controller.oldGamePadState.Buttons.Y == ButtonState.Released) || objGame.Controller.IsNewKeyPress(Keys.Y))
				{
                    if (pickUpCountSupport >= 5 && pickUpCountSupport < 10 && supportWeapons[0].power < 3)
                    {
                        currentWeaponSupport = 3;
                        stWeapon st = supportWeapons[0];
                        st.power += 1;
                        supportWeapons[0] = st;
                        pickUpCountSupport -= 5;
                        objGame.PlaySound("weapon_upgrade");
                        messageTimeOut = 3;
                        messageType = enMessageText.missiles;
                        messageType2 = st.power == 1 ? enMessageText.unlocked : enMessageText.upgraded;
                        if (st.power == 1)
                            objGame.PlaySound("voice_missiles_unlocked");
                        else
                            objGame.PlaySound("voice_missiles_upgraded");
                    }
                }

                bLaserActive = false;

				if (objGame.Controller.newGamePadState.Triggers.Right > 0 
                || objGame.Controller.newKeyboardState.IsKeyDown(Keys.LeftControl) || objGame.Controller.newKeyboardState.IsKeyDown(Keys.RightControl)
                || ms.LeftButton == ButtonState.Pressed)
                {
                    bFiring = true;
                    if (fireTimeOutPrimary == 0)
                    {

                        if (currentWeaponPrimary == 0 && weaponNRG > 1)
                        {
                            weaponNRG--;
                            CheckWeaponNRG();
                            objGame.PlaySound("weapon_shot");

                            clsObject2D objTemp = new clsObject2D();
                            objTemp.Position = spShip.Position;
                            objTemp.Angle = spShip.Angle;
                            objTemp.MoveForward(10.0f);
                            Vector2 v2Move = objTemp.Position - spShip.Position + vel;
                            myProjectiles.Add(new stProjectile(spShip.Position, spShip.Angle, v2Move, enProjectileType.Shot, 1));
                            vibrationR = 0.5f;
                        }


                        if (currentWeaponPrimary == 1 && weaponNRG > (float)primaryWeapons[1].power + 1)
                        {
                            objGame.PlaySound("weapon_spread");
                            int iMax = primaryWeapons[1].power + 1;
                            weaponNRG = weaponNRG - iMax * .75f;
                            CheckWeaponNRG();

                            float fAngle = (float) (iMax / 2) * -5;

                            for (int i = 0; i < iMax; i++)
                            {
                                clsObject2D objTemp = new clsObject2D();
                                objTemp.Position = spShip.Position;
                                objTemp.Angle = spShip.Angle;
                                objTemp.Angle += fAngle;
                                fAngle += 5;
                                objTemp.MoveForward(10.0f);
                                Vector2 v2Move = objTemp.Position - spShip.Position + vel;
								myProjectiles.Add(new stProjectile(spShip.Position, spShip.Angle, v2Move, enProjectileType.Spread, 1));
                            }
                        }

                        if (currentWeaponPrimary == 2 && weaponNRG > 0.5f)
                        {
                            bLaserActive = true;
                            clsObject2D objTempEmit = new clsObject2D();
                            objTempEmit.Position = spShip.Position;
                            objTempEmit.Angle = spShip.Angle;
                            weaponNRG = weaponNRG - primaryWeapons[2].power * 0.5f;
                            CheckWeaponNRG();
                            for (int i = 0; i < 800; i += 25)
                            {
                                objTempEmit.MoveForward(25);
                                myPS_LASER.BaseScale = primaryWeapons[2].power / 4f;
                                myPS_LASER.Position = objTempEmit.Position;
                                myPS_LASER.Emit(Color.Red);
                            }
                        }

                        fireTimeOutPrimary = primaryWeapons[currentWeaponPrimary].fireTimeOutReset;
                    }

                    if( fireTimeOutSupport == 0 && supportWeapons[currentWeaponSupport - 3].power > 0 )
                    {
                        if (currentWeaponSupport == 3)
                        {
                            objGame.PlaySound("weapon_missile");

                            float fMissileDamage = 0;
                            if (supportWeapons[0].power == 1)
                                fMissileDamage = 5;
                            if (supportWeapons[0].power == 2)
                                fMissileDamage = 2.5f;
                            if (supportWeapons[0].power == 3)
                                fMissileDamage = 5;

                            clsObject2D objTemp = new clsObject2D();
                            objTemp.Position = spShip.Position;
                            objTemp.Angle = spShip.Angle;
                            objTemp.TurnLeft(135);
                            
                            objTemp.MoveForward(5.0f);
                            Vector2 v2Move = objTemp.Position - spShip.Position + vel;
                            myProjectiles.Add(new stProjectile(spShip.Position, spShip.Angle, v2Move, enProjectileType.Missile, fMissileDamage));
                            vibrationR = 0.5f;

                            objTemp = new clsObject2D();
                            objTemp.Position = spShip.Position;
                            objTemp.Angle = spShip.Angle;
                            objTemp.TurnRight(135);
                            
                            objTemp.MoveForward(5.0f );
                            v2Move = objTemp.Position - spShip.Position + vel;
                            myProjectiles.Add(new stProjectile(spShip.Position, spShip.Angle, v2Move, enProjectileType.Missile, fMissileDamage));
                            vibrationR = 0.5f;
                        }
                        fireTimeOutSupport = supportWeapons[currentWeaponSupport - 3].fireTimeOutReset;

                    }


                }
                else
                {
                    bFiring = false;
                }

                if (bLaserActive)
                {
                    spLaser.Position = spShip.Position;
                    spLaserGlow.Position = spShip.Position;
                    spLaser.Angle = spShip.Angle;
                    spLaserGlow.Angle = spShip.Angle;
                    spLaser.MoveForward(400);
                    spLaserGlow.MoveForward(400);
                }


				if (vel != Vector2.Zero)
				{
					myPS_TRAIL.Position = spShip.Position;
					myPS_TRAIL.Emit(Color.White);
				}
				

                if (objGame.Controller.StickVelocityRight > 0)
                {
                    if (!bMouseControl)
                    {
                        retScreen = myCamera.ScreenPosition(spShip);
                    }
                    bMouseControl = true;
                    retScreenOld = retScreen;
                    Vector2 v2SmoothControl = objGame.Controller.newGamePadState.ThumbSticks.Right;
                    v2SmoothControl.Y *= -1;
                    v2SmoothControl.X = v2SmoothControl.X * 10;
                    v2SmoothControl.Y = v2SmoothControl.Y * 10;

                    retScreen += v2SmoothControl;

                    if (retScreen.X < 0)
                        retScreen.X = 0;

                    if (retScreen.Y < 0)
                        retScreen.Y = 0;

                    if (retScreen.X > objGame.GraphicsDevice.Viewport.Width)
                        retScreen.X = objGame.GraphicsDevice.Viewport.Width;

                    if (retScreen.Y > objGame.GraphicsDevice.Viewport.Height)
                        retScreen.Y = objGame.GraphicsDevice.Viewport.Height;

                    fScreenX = objGame.GraphicsDevice.Viewport.Width / 2f;
                    fScreenY = objGame.GraphicsDevice.Viewport.Height / 2f;
                    retGame = new Vector2(myCamera.X - (fScreenX - retScreen.X), myCamera.Y - (fScreenY - retScreen.Y));

                }




                if (objGame.Controller.StickVelocityLeft > 0)
                {
                    bMouseControl = false;
                    Vector2 v2SmoothControl = objGame.Controller.newGamePadState.ThumbSticks.Left;
                    v2SmoothControl.Y *= -1;
                    v2SmoothControl.X = v2SmoothControl.X * (objGame.GraphicsDevice.Viewport.Width / 2f);
                    v2SmoothControl.Y = v2SmoothControl.Y * (objGame.GraphicsDevice.Viewport.Height / 2f);

                    retScreen = myCamera.ScreenPosition(spShip);

                    retScreen += v2SmoothControl;

                    if (retScreen.X < 0)
                        retScreen.X = 0;

                    if (retScreen.Y < 0)
                        retScreen.Y = 0;

                    retGame = new Vector2(myCamera.X - (objGame.GraphicsDevice.Viewport.Width / 2f - retScreen.X), myCamera.Y - (objGame.GraphicsDevice.Viewport.Height / 2f - retScreen.Y));



                    if (!spShip.Facing(10, retGame))
                        spShip.Face(10f, retGame);

                    if (spShip.Facing(10, retGame))
                        spShip.Face(2.5f, retGame);


                    if (objGame.Controller.StickVelocityLeft > 0.5f)
                    {
                        clsObject2D objTemp = new clsObject2D();
                        objTemp.Position = spShip.Position;
                        objTemp.Angle = spShip.Angle;
                        objTemp.MoveForward(objGame.Controller.StickVelocityLeft / 4);
                        vel += objTemp.Position - spShip.Position;
                        myPS_SPREAD.Position = spShip.Position;
                        myPS_SPREAD.Emit(new Color(1f, 1f, .5f, .25f));
                    }
                    
                }


                if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.A) || objGame.Controller.newKeyboardState.IsKeyDown(Keys.Left))
                {
                    turnVel -= 1;
                    bMouseControl = false;
                }
				if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.D) || objGame.Controller.newKeyboardState.IsKeyDown(Keys.Right))
				{
					turnVel += 1;
                    bMouseControl = false;
				}
                

                spShip.Angle += turnVel;

                if (turnVel < -10)
                    turnVel = -10;

                if (turnVel > 10)
                    turnVel = 10;

                turnVel = MathHelper.Lerp(turnVel, 0, 0.1f);


                if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.W) || objGame.Controller.newKeyboardState.IsKeyDown(Keys.Up) || ms.RightButton  == ButtonState.Pressed)
                {
                    clsObject2D objTemp = new clsObject2D();
                    objTemp.Position = spShip.Position;
                    objTemp.Angle = spShip.Angle;
                    objTemp.MoveForward(0.25f);
                    vel += objTemp.Position - spShip.Position;
                    myPS_SPREAD.Position = spShip.Position;
                    myPS_SPREAD.Emit(new Color(1f, 1f, .5f, .25f));
                }
            }



            fireTimeOutPrimary -= .1f;
            if( fireTimeOutPrimary < 0 )
                fireTimeOutPrimary = 0;

            fireTimeOutSupport -= .1f;            
            if (fireTimeOutSupport < 0)
                fireTimeOutSupport = 0;

                
            for (int i = 0; i < myProjectiles.Count; i++)
            {
                if (myProjectiles[i].projectileType == enProjectileType.Shot)
                {
					myProjectiles[i].object2D.Position += myProjectiles[i].velocity / 2;
					myPS_BLASTER.Position = myProjectiles[i].object2D.Position;
			        myPS_BLASTER.Emit(Color.Yellow);
					myProjectiles[i].object2D.Position += myProjectiles[i].velocity / 2;
					myPS_BLASTER.Position = myProjectiles[i].object2D.Position;
					myPS_BLASTER.Emit(Color.Yellow);

                    myPS_TRAIL.Position = myProjectiles[i].object2D.Position;
                    myPS_TRAIL.Emit(Color.White);
                }
                if (myProjectiles[i].projectileType == enProjectileType.Spread)
                {
                    myProjectiles[i].object2D.Position += myProjectiles[i].velocity / 2;
					myPS_SPREAD.Position = myProjectiles[i].object2D.Position;
					myPS_SPREAD.Emit(Color.Green);
					myProjectiles[i].object2D.Position += myProjectiles[i].velocity / 2;
					myPS_SPREAD.Position = myProjectiles[i].object2D.Position;
					myPS_SPREAD.Emit(Color.Green);
					
					myPS_TRAIL.Position = myProjectiles[i].object2D.Position;
					myPS_TRAIL.Emit(Color.White);
				}
                if (myProjectiles[i].projectileType == enProjectileType.Missile)
                {
					
					myPS_TRAIL.Position = myProjectiles[i].object2D.Position;
					myPS_TRAIL.Emit(Color.White);
					
					
                    myProjectiles[i].object2D.Position += myProjectiles[i].velocity ;

                    clsObject2D objExhaust = new clsObject2D();
                    objExhaust.Position = myProjectiles[i].object2D.Position;
                    objExhaust.Angle = myProjectiles[i].object2D.Angle;
                    objExhaust.MoveBackward(5);
                    if (supportWeapons[0].power != 3)
                    {
                        myPS_MISSILE.Position = objExhaust.Position;
                        myPS_MISSILE.Emit(Color.White);
                    }
                    else
                    {
                        myPS_SPREAD.Position = objExhaust.Position;
                        myPS_SPREAD.Emit(new Color(0, 1, 0, .25f));
                    }
					

					stProjectile st = myProjectiles[i];

					st.velocity = Vector2.Lerp(st.velocity, Vector2.Zero, 0.025f);

					if (supportWeapons[0].power > 1)
					{
						float fClosestDistance = 5000;
						int iClosestEnemy = -1;
						for (int j = 0; j < myEnemies.Count; j++)
						{
							if (Vector2.Distance(myEnemies[j].object2D.Position, st.object2D.Position) < fClosestDistance)
							{
								fClosestDistance = Vector2.Distance(myEnemies[j].object2D.Position, st.object2D.Position);
								iClosestEnemy = j;
							}
						}
						if (iClosestEnemy != -1)
						{
							st.object2D.Face(5, myEnemies[iClosestEnemy].object2D.Position);
						}
					}

					clsObject2D objTemp = new clsObject2D();
					objTemp.Position = st.object2D.Position;
					objTemp.Angle = st.object2D.Angle;
					objTemp.MoveForward(0.25f);
					st.velocity = st.velocity + (objTemp.Position - st.object2D.Position);

					myProjectiles[i] = st;
                }
                
                if( !myCamera.IsOnScreen(myProjectiles[i].object2D))
                {
                    myProjectiles.RemoveAt(i);
                    i--;
                }
            }
            
            

            if ((objGame.Controller.newGamePadState.Buttons.Back == ButtonState.Pressed) || objGame.Controller.IsNewKeyPress(Keys.Escape))
            {
				if (myState == enGameScreenState.Active && objGame.CanLoadScreen())
				{
                    if (!Guide.IsTrialMode)
                        CheckHiScore();
					myState = enGameScreenState.Finished;
					MediaPlayer.Stop();
					if (Guide.IsTrialMode)
						objGame.LoadScreen("PROMO", typeof(clsGameScreenPromo), null);
					else
						objGame.LoadScreen("TITLE", typeof(clsGameScreenTitle), null);
				}

            }            

            spShip.Position += vel;
            vel = Vector2.Lerp(vel, Vector2.Zero, 0.025f);


            if( spShip.Position.X < 0)
            {
                spShip.Position = new Vector2(0, spShip.Position.Y);
                vel.X *= -0.5f;
            }

            if( spShip.Position.X > 960)
            {
                spShip.Position = new Vector2(960, spShip.Position.Y);
                vel.X *= -0.5f;
            }

            if( spShip.Position.Y < 0)
            {
                spShip.Position = new Vector2(spShip.Position.X, 0);
                vel.Y *= -0.5f;
            }

            if( spShip.Position.Y > 960)
            {
                spShip.Position = new Vector2(spShip.Position.X, 960);
                vel.Y *= -0.5f;
            }

            

            spShipGlow.Position = spShip.Position;
            spShipGlow.Angle = spShip.Angle;

            spShipGlow.Color = new Color(1f, 1f, 0, 0.5f + Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds, 3) * 0.5f);

            myPS_F.Update(gameTime);
            myPS_FS.Update(gameTime);
            myPS_R.Update(gameTime);
            myPS_SPWN.Update(gameTime);
            myPS_WD.Update(gameTime);

			myPS_BLASTER.Update(gameTime);
			myPS_SPREAD.Update(gameTime);
			myPS_LASER.Update(gameTime);
            myPS_MISSILE.Update(gameTime);

			myPS_TRAIL.Update(gameTime);

            vibrationL -= .025f;
            if (vibrationL < 0)
                vibrationL = 0;

            vibrationR -= .1f;
            if (vibrationR < 0)
                vibrationR = 0;

            GamePad.SetVibration(objGame.Controller.playerIndex, vibrationL, vibrationR);


            spawnTimeOut -= spawnDecrement;
            if (spawnTimeOut <= 0 && myEnemies.Count < maxEnemies)
            {
                spawnTimeOut = 1;

                int iSpawnHowMany = 1;

                enEnemyType spawnType = enEnemyType.Egg;

                if (score > 1000 && Random.RandomFloat() > 0.98)
                {
                    iSpawnHowMany = Random.RandomInteger(1, maxEnemies / 2);
                    if (score > 2000 && Random.RandomFloat() > .50f)
                    {
                        iSpawnHowMany *= 2;
                        spawnType = enEnemyType.Swarmer;
                        if (Random.RandomFloat() > .5f)
                        {
                            iSpawnHowMany = score / 5000;
                            if( iSpawnHowMany > 5 )
                                iSpawnHowMany = 5;

                            spawnType = enEnemyType.NMEShip;
                        }
                    }
                    if (score > 10000 && Random.RandomFloat() > .75f)
                    {
                        spawnType = enEnemyType.Stealer;
                    }
                    if (score > 25000 && Random.RandomFloat() > .75f)
                    {
						iSpawnHowMany = 2;
                        spawnType = enEnemyType.Queen;
                    }
                    if( score > 50000 && Random.RandomFloat() > .75f)
                    {
						iSpawnHowMany = 1;
                        spawnType = enEnemyType.King;
                    }
                }
				for (int i = 0; i < iSpawnHowMany; i++)
				{
					if (myEnemies.Count < maxEnemies)
					{
                        Vector2 v2Spawn = new Vector2(Random.RandomFloat() * 1024, Random.RandomFloat() * 1024);

                        if (Vector2.Distance(v2Spawn, spShip.Position) > 256)
                        {
                            myEnemies.Add(new stEnemy(v2Spawn, 0, Vector2.Zero, spawnType));
                            myPS_SPWN.Position = v2Spawn;
                            myPS_SPWN.Emit(Color.White);
                            myPS_R.Position = v2Spawn;
                            myPS_R.Emit(Color.White);

                            clsObject2D objSoundCheck = new clsObject2D();
                            objSoundCheck.Position = v2Spawn;
                            if (myCamera.IsOnScreen(objSoundCheck))
                            {
                                objGame.PlaySound("enemy_spawn");
                            }
                        }
					}
				}
            }

            for (int i = 0; i < myScoreText.Count; i++)
            {
                stScoreText stS = myScoreText[i];
                stS.position.Y -= .25f;
                stS.timeOut -= 0.01f;
                myScoreText[i] = stS;
            }
            
            
            for ( int i = 0; i < myEnemies.Count; i++)
            {
                if(myEnemies[i].enemyType == enEnemyType.Snake)
                {
                    stEnemy st = myEnemies[i];
                    st.object2D.Face(1, spShip.Position);
                    st.object2D.MoveForward(2 + Random.RandomFloat());
                    
                    

                    if (st.tail.Count > 0)
                    {
                        st.tail[0] = Vector2.Lerp(st.tail[0], st.object2D.Position, 0.1f);
                    }
                    for (int j = 1; j < st.tail.Count; j++)
                    {
                        st.tail[j] = Vector2.Lerp(st.tail[j], st.tail[j - 1], 0.1f);
                    }
                    
                    myEnemies[i] = st;
                }

                if (myEnemies[i].enemyType == enEnemyType.Vortex)
                {
                    stEnemy stV = myEnemies[i];
                    stV.object2D.TurnLeft(0.25f);
                    stV.secondAngle = stV.secondAngle - 0.5f;

                    float fOldLifeTimer = stV.lifeTimer;
                    stV.lifeTimer += 0.01f;

                    myEnemies[i] = stV;
                    if (fOldLifeTimer <= 1.5f && stV.lifeTimer >= 1.5f)
                    {
                        myEnemies.Add(new stEnemy(myEnemies[i].object2D.Position, Random.RandomFloat() * 360, Vector2.Zero, enEnemyType.Snake));
                        myEnemies.RemoveAt(0);
                    }

                    if (stV.lifeTimer >= 3)
                    {

                        myEnemies.RemoveAt(i);
                        i = -1;
                        continue;
                    }
                }
                
                if (myEnemies[i].enemyType == enEnemyType.Egg)
                {
					myPS_SPREAD.Position = myEnemies[i].object2D.Position;
					if (Random.RandomFloat() > .5f)
						myPS_SPREAD.Emit(new Color(0, 0.25f, 0.25f, .25f));

                    
                    if (score > 100)
                    {
                        //boids most dangerous
                        Vector2 v2Cohesion = new Vector2(0, 0);
                        float fScan = 50000;
                        for (int j = 0; j < myEnemies.Count; j++)
                        {
                            if ((myEnemies[j].enemyType == enEnemyType.Egg || myEnemies[j].enemyType == enEnemyType.Egg ) && Vector2.Distance(myEnemies[i].object2D.Position, myEnemies[j].object2D.Position) < fScan && i != j)
                            {
                                fScan = Vector2.Distance(myEnemies[i].object2D.Position, myEnemies[j].object2D.Position);
                                v2Cohesion = myEnemies[j].object2D.Position;
                            }
                        }
                        

                        clsObject2D objTemp = new clsObject2D();
                        objTemp.Position = myEnemies[i].object2D.Position;
                        objTemp.Angle = Angles.AngleToTarget(objTemp.Position, v2Cohesion);
                        objTemp.MoveForward(Random.RandomFloat() / 10);

                        stEnemy st = myEnemies[i];
                        st.velocity = st.velocity + (objTemp.Position - myEnemies[i].object2D.Position);

                        st.velocity = Vector2.Lerp(st.velocity, Vector2.Zero, Random.RandomFloat() * 0.01f + 0.01f);
                        
                        st.object2D.Position += st.velocity;
                        st.object2D.Angle += 5;
                        myEnemies[i] = st;
                    }
                    
                    else
                    {
                        //boids less dangerous
                        Vector2 v2Cohesion = new Vector2(0, 0);
                        float fScan = 5000;
                        for (int j = 0; j < myEnemies.Count; j++)
                        {
                            if (myEnemies[j].enemyType == enEnemyType.Egg && Vector2.Distance(myEnemies[i].object2D.Position, myEnemies[j].object2D.Position) < fScan && i != j)
                            {
                                fScan = Vector2.Distance(myEnemies[i].object2D.Position, myEnemies[j].object2D.Position);
                                v2Cohesion = myEnemies[i].object2D.Position - myEnemies[j].object2D.Position;
                                v2Cohesion = Vector2.Normalize(v2Cohesion) * 0.025f;
                            }
                        }
                        clsObject2D objTemp = new clsObject2D();
                        objTemp.Position = myEnemies[i].object2D.Position;
                        objTemp.Angle = Angles.AngleToTarget(objTemp.Position, spShip.Position);

                        if (deathTimeOut > 0)
                            objTemp.Angle += 180;


                        objTemp.MoveForward(Random.RandomFloat() / 15);

                        stEnemy st = myEnemies[i];
                        st.velocity = st.velocity + (objTemp.Position - myEnemies[i].object2D.Position);
                        st.velocity = st.velocity + v2Cohesion;

                        st.velocity = Vector2.Lerp(st.velocity, Vector2.Zero, Random.RandomFloat() * 0.01f + 0.01f);
                        
                        st.object2D.Position += st.velocity;
                        st.object2D.Angle += 5;
                        myEnemies[i] = st;
                    }
                }

                if (myEnemies[i].enemyType == enEnemyType.Swarmer)
                {
                    myPS_SPREAD.Position = myEnemies[i].object2D.Position;
                    if (Random.RandomFloat() > .5f)
                        myPS_SPREAD.Emit(new Color(0f, 0.25f, 0f, .25f));

                    clsObject2D objTemp = new clsObject2D();
                    objTemp.Position = myEnemies[i].object2D.Position;
                    objTemp.Angle = Angles.AngleToTarget(objTemp.Position, spShip.Position);
                    if (deathTimeOut > 0)
                        objTemp.Angle += 180;
                    objTemp.MoveForward(Random.RandomFloat() / 7);

                    stEnemy st = myEnemies[i];
                    st.velocity = st.velocity + (objTemp.Position - myEnemies[i].object2D.Position);

                    st.velocity = Vector2.Lerp(st.velocity, Vector2.Zero, Random.RandomFloat() * 0.01f + 0.01f);

                    st.object2D.Position += st.velocity;

                    Vector2 v2Wave = st.object2D.Position;
                    v2Wave.X += (float)Math.Cos(Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds, 5) * MathHelper.Pi) * 3;
                    st.object2D.Position = v2Wave;
                    st.object2D.Angle -= 10;

                    myEnemies[i] = st;
                }

				if (myEnemies[i].enemyType == enEnemyType.Drone)
				{
					//boids most dangerous
					myPS_SPREAD.Position = myEnemies[i].object2D.Position;
					if (Random.RandomFloat() > .5f)
						myPS_SPREAD.Emit(new Color(0.25f, 0f, 0f, .25f));

					Vector2 v2Cohesion = new Vector2(0, 0);
					float fScan = 5000;
					for (int j = 0; j < myEnemies.Count; j++)
					{
						if (myEnemies[j].enemyType == enEnemyType.Drone && Vector2.Distance(myEnemies[i].object2D.Position, myEnemies[j].object2D.Position) < fScan && i != j)
						{
							fScan = Vector2.Distance(myEnemies[i].object2D.Position, myEnemies[j].object2D.Position);
							v2Cohesion = myEnemies[i].object2D.Position - myEnemies[j].object2D.Position;
							v2Cohesion = Vector2.Normalize(v2Cohesion) * 0.025f;
						}
					}
					clsObject2D objTemp = new clsObject2D();
					objTemp.Position = myEnemies[i].object2D.Position;
					objTemp.Angle = Angles.AngleToTarget(objTemp.Position, spShip.Position);

					if (deathTimeOut > 0)
						objTemp.Angle += 180;
					
					objTemp.MoveForward(Random.RandomFloat() / 7.5f);

					stEnemy st = myEnemies[i];
					st.velocity = st.velocity + (objTemp.Position - myEnemies[i].object2D.Position);

					st.velocity = st.velocity + v2Cohesion; 

					st.velocity = Vector2.Lerp(st.velocity, Vector2.Zero, Random.RandomFloat() * 0.01f + 0.01f);
					
					st.object2D.Position += st.velocity;
					st.object2D.Angle += 5;
					myEnemies[i] = st;
				}
                if (myEnemies[i].enemyType == enEnemyType.Stealer)
				{
                    //alignment
                    
                    for( int j = 0; j < myPickups.Count; j++)
                    {
                        if( Vector2.Distance( myEnemies[i].object2D.Position, myPickups[j].pos) < 32 )
                        {
                            myPS_SPWN.Position = myPickups[j].pos;
                            myPS_SPWN.Emit(Color.White);
                            myPickups.RemoveAt(j);
                            break;
                        }
                    }
                    
                    if( myPickups.Count == 0 )
                    {
                        clsObject2D objTemp = new clsObject2D();
                        objTemp.Position = myEnemies[i].object2D.Position;
                        objTemp.Angle = Angles.AngleToTarget(objTemp.Position, spShip.Position);
                        if (deathTimeOut > 0)
                            objTemp.Angle += 180;
                        objTemp.MoveForward(Random.RandomFloat() / 5);
                        stEnemy st = myEnemies[i];
                        st.velocity = st.velocity + (objTemp.Position - myEnemies[i].object2D.Position);
                        st.velocity = Vector2.Lerp(st.velocity, Vector2.Zero, Random.RandomFloat() * 0.02f + 0.02f);

                        st.object2D.Position += st.velocity;
                        st.object2D.Angle -= 10;
                        myEnemies[i] = st;
                    }
                    else
                    {
                        Vector2 v2Alignment = new Vector2(0, 0);
                        float fScan = 50000;
                        for (int j = 0; j < myPickups.Count; j++)
                        {
                            if ( Vector2.Distance(myEnemies[i].object2D.Position, myPickups[j].pos) < fScan  )
                            {
                                fScan = Vector2.Distance(myEnemies[i].object2D.Position, myPickups[j].pos);
                                v2Alignment = myPickups[j].pos;
                            }
                        }

                        clsObject2D objTemp = new clsObject2D();
                        objTemp.Position = myEnemies[i].object2D.Position;
                        objTemp.Angle = Angles.AngleToTarget(objTemp.Position, v2Alignment );
                        objTemp.MoveForward(Random.RandomFloat() / 5);

                        stEnemy st = myEnemies[i];
                        st.velocity = st.velocity + (objTemp.Position - myEnemies[i].object2D.Position);

                        st.velocity = Vector2.Lerp(st.velocity, Vector2.Zero, Random.RandomFloat() * 0.02f + 0.02f);

                        st.object2D.Position += st.velocity;
                        st.object2D.Angle -= 10;
                        myEnemies[i] = st;
                        
                        
                    }
                }
                    
                if (myEnemies[i].enemyType == enEnemyType.Queen)
                {
                    clsObject2D objTemp = new clsObject2D();
                    objTemp.Position = myEnemies[i].object2D.Position;
                    objTemp.Angle = Angles.AngleToTarget(objTemp.Position, spShip.Position);
                    if (deathTimeOut > 0)
                        objTemp.Angle += 180;
                    objTemp.MoveForward(Random.RandomFloat() / 10);

                    stEnemy st = myEnemies[i];
                    st.velocity = st.velocity + (objTemp.Position - myEnemies[i].object2D.Position);                    

                    st.velocity = Vector2.Lerp(st.velocity, Vector2.Zero, Random.RandomFloat() * 0.02f + 0.02f);
                    
                    st.object2D.Position += st.velocity;
                    st.object2D.Angle += 2.5f;
                    myEnemies[i] = st;

                    if (Random.RandomFloat() > .98f  && myEnemies.Count < maxEnemies )
                    {
                        myEnemies.Add(new stEnemy(myEnemies[i].object2D.Position, 0, Vector2.Zero, enEnemyType.Swarmer));
                        myPS_SPWN.Position = myEnemies[i].object2D.Position;
                        myPS_SPWN.Emit(Color.White);
                    }
                }

                if (myEnemies[i].enemyType == enEnemyType.King)
                {
                    
                    clsObject2D objTemp = new clsObject2D();
                    objTemp.Position = myEnemies[i].object2D.Position;
                    objTemp.Angle = Angles.AngleToTarget(objTemp.Position, spShip.Position);
                    if (deathTimeOut > 0)
                        objTemp.Angle += 180;
                    objTemp.MoveForward(Random.RandomFloat() / 50);

                    stEnemy st = myEnemies[i];
                    st.spinSpeed += 0.05f;
                    st.object2D.Angle += st.spinSpeed;
                    st.velocity = st.velocity + (objTemp.Position - myEnemies[i].object2D.Position);
                    
                    st.velocity = Vector2.Clamp(st.velocity, new Vector2(-3, -3), new Vector2(3, 3));

                    st.velocity = Vector2.Lerp(st.velocity, Vector2.Zero, 0.02f);

                    st.object2D.Position += st.velocity;
                    myEnemies[i] = st;
                    
                    
                    if (st.spinSpeed > 25)
                    {
                        myPS_SPWN.Position = myEnemies[i].object2D.Position;
                        myPS_SPWN.Emit(Color.White);

                        myPS_R.Position = myEnemies[i].object2D.Position;
                        myPS_R.Emit(Color.White);
                        
                        myEnemies.Add(new stEnemy(myEnemies[i].object2D.Position, 0, Vector2.Zero, enEnemyType.Vortex));
                        myEnemies.RemoveAt(i);

                        i = -1;
                        continue;
                    }
                }

                if( myEnemies[i].enemyType == enEnemyType.NMEShip )
                {
                    myEnemies[i].object2D.Face(1.5f, spShip.Position);

                    clsObject2D objTemp = new clsObject2D();
                    objTemp.Position = myEnemies[i].object2D.Position;
                    objTemp.Angle = myEnemies[i].object2D.Angle;
                    objTemp.MoveForward(Random.RandomFloat() / 7);

                    stEnemy st = myEnemies[i];
                    st.velocity = st.velocity + (objTemp.Position - myEnemies[i].object2D.Position);

                    st.velocity = Vector2.Lerp(st.velocity, Vector2.Zero, Random.RandomFloat() * 0.01f + 0.01f);

                    st.object2D.Position += st.velocity;

                    Vector2 v2Wave = st.object2D.Position;
                    v2Wave.X += (float)Math.Cos(Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds, 5) * MathHelper.Pi) * 3;
                    st.object2D.Position = v2Wave;

                    myEnemies[i] = st;
                    if (myEnemies[i].object2D.Facing(10, spShip.Position)
                    && deathTimeOut == 0 && immuneTimeOut <= 0 && lives > 0
                    && Random.RandomFloat() > .99f )
                    {
                        objGame.PlaySound("weapon_shot");

                        clsObject2D objTemp2 = new clsObject2D();
                        objTemp2.Position = myEnemies[i].object2D.Position;
                        objTemp2.Angle = myEnemies[i].object2D.Angle;
                        objTemp2.MoveForward(10.0f);
                        Vector2 v2Move = objTemp2.Position - myEnemies[i].object2D.Position;
                        stProjectile sto = new stProjectile(objTemp2.Position, objTemp2.Angle, v2Move, enProjectileType.Shot, 1);
                        sto.bPlayerOwned = false;
                        myProjectiles.Add(sto);
                    }

                }
            }

            for (int i = 0; i < myPickups.Count; i++)
            {
                stPickup st = myPickups[i];
                st.life -= 0.0025f;
                st.angle = Angles.WrapAngle(st.angle + 0.25f);
                myPickups[i] = st;
                if ( st.life <= 0 )
                {
                    myPickups.RemoveAt(i);
                    break;
                }
                
                if( myPickups[i].life >= 0.25f && Vector2.Distance( st.pos, spShip.Position ) < 32 )
                {
                    weaponNRG += 10;
                    if (st.pickUpType == enPickUpType.Primary)
                    {
                        if (PrimaryMaxed() == false)
                        {
                            if (pickUpCountPrimary < 15)
                                pickUpCountPrimary += 1;
                        }             
                        else
                        {
                            score += 25;
                            lifeScore += 25;
                            myScoreText.Add(new stScoreText(new Vector2(st.pos.X, st.pos.Y - 25), "25"));
                        }
                    }
                    if (st.pickUpType == enPickUpType.Secondary)
                    {
                        if (SecondaryMaxed() == false)
                        {
                            if (pickUpCountSupport < 5)
                                pickUpCountSupport += 1;
                        }
                        else
                        {
                            score += 50;
                            lifeScore += 50;
                            myScoreText.Add(new stScoreText(new Vector2(st.pos.X, st.pos.Y - 25), "50"));
                        }
                    }
                    if (st.pickUpType == enPickUpType.EnergyBar)
                    {
                         
                        if (weaponNRGMAX < 150)
                        {
                            weaponNRGMAX += 25;
                            objGame.PlaySound("weapon_upgrade");
                            objGame.PlaySound("voice_energy");
                            messageTimeOut = 3;
                            messageType = enMessageText.energy;
                            messageType2 = enMessageText.upgraded;

                        }
                        else
                        {
                            score += 100;
                            lifeScore += 100;
                            myScoreText.Add(new stScoreText(new Vector2(st.pos.X, st.pos.Y - 25), "100"));
                        }
                    }

                    myPS_SPWN.Position = myPickups[i].pos;
                    myPS_SPWN.Emit(Color.White);
                    

                    myPickups.RemoveAt(i);
                    objGame.PlaySound("powerup_collect");
                    break;
                }
                
            }

            Vector2 objExtra = spShip.Position;

            if ( extraLifeScore <= score )
            {
                extraLifeScore *= 2;
                if (lives < 5)
                {

                    lives += 1;
                    objGame.PlaySound("bonus_multiplier");
                    myScoreText.Add(new stScoreText(new Vector2(objExtra.X, objExtra.Y + 25), "Extra Life!"));
                    messageTimeOut = 3;
                    messageType = enMessageText.life;
                    messageType2 = enMessageText.none;

                    objGame.PlaySound("voice_life");
                    
                }

            }

            if (extraBombScore <= score)
            {
                extraBombScore *= 2;
                if (bombCount < 5 )
                {
                    bombCount += 1;
                    objGame.PlaySound("bonus_multiplier");
                    myScoreText.Add(new stScoreText(new Vector2(objExtra.X, objExtra.Y + 25), "Extra Bomb!"));
                    messageTimeOut = 3;
                    messageType = enMessageText.bomb;
                    messageType2 = enMessageText.none;

                    objGame.PlaySound("voice_bomb");

                }

            }


            for (int i = 0; i < myEnemies.Count; i++)
            {
                bool bRestart = false;

                for( int j = i + 1; j < myEnemies.Count; j++ )
                {
                    if( Vector2.Distance( myEnemies[i].object2D.Position, myEnemies[j].object2D.Position) < 32 && i != j)
                    {
                        if (myEnemies[i].enemyType == enEnemyType.Egg && myEnemies[j].enemyType == enEnemyType.Egg && score > 100 )
                        {
                            Vector2 v2SpawnHere = new Vector2();
                            v2SpawnHere.X = myEnemies[i].object2D.Position.X;
                            v2SpawnHere.Y = myEnemies[i].object2D.Position.Y;
                            myEnemies.Add(new stEnemy(v2SpawnHere, 0, Vector2.Zero, enEnemyType.Drone));
                            myPS_SPWN.Position = v2SpawnHere;
                            myPS_SPWN.Emit(Color.White);
                            myPS_R.Position = v2SpawnHere;
                            myPS_R.Emit(Color.White);
                            myEnemies.Remove(myEnemies[j]);
                            myEnemies.Remove(myEnemies[i]);

                            clsObject2D objSoundCheck = new clsObject2D();
                            objSoundCheck.Position = v2SpawnHere;
                            if (myCamera.IsOnScreen(objSoundCheck))
                            {
                                objGame.PlaySound("enemy_spawn");
                            }
                            bRestart = true;
                            break;
                        }
                        if (myEnemies[i].enemyType == enEnemyType.Egg && myEnemies[j].enemyType == enEnemyType.Drone && score > 500 || myEnemies[i].enemyType == enEnemyType.Drone && myEnemies[j].enemyType == enEnemyType.Egg && score > 500 )
                        {
                            Vector2 v2SpawnHere = new Vector2();
                            v2SpawnHere.X = myEnemies[i].object2D.Position.X;
                            v2SpawnHere.Y = myEnemies[i].object2D.Position.Y;
                            myEnemies.Add(new stEnemy(v2SpawnHere, 0, Vector2.Zero, enEnemyType.Stealer));
                            myPS_SPWN.Position = v2SpawnHere;
                            myPS_SPWN.Emit(Color.White);
                            myPS_R.Position = v2SpawnHere;
                            myPS_R.Emit(Color.White);
                            myEnemies.Remove(myEnemies[j]);
                            myEnemies.Remove(myEnemies[i]);

                            clsObject2D objSoundCheck = new clsObject2D();
                            objSoundCheck.Position = v2SpawnHere;
                            if (myCamera.IsOnScreen(objSoundCheck))
                            {
                                objGame.PlaySound("enemy_spawn");
                            }
                            bRestart = true;
                            break;
                        }
                        if (myEnemies[i].enemyType == enEnemyType.Egg && myEnemies[j].enemyType == enEnemyType.Stealer && score > 1000 || myEnemies[i].enemyType == enEnemyType.Stealer && myEnemies[j].enemyType == enEnemyType.Egg && score > 1000)
                        {
                            Vector2 v2SpawnHere = new Vector2();
                            v2SpawnHere.X = myEnemies[i].object2D.Position.X;
                            v2SpawnHere.Y = myEnemies[i].object2D.Position.Y;
                            myEnemies.Add(new stEnemy(v2SpawnHere, 0, Vector2.Zero, enEnemyType.Queen));
                            myPS_SPWN.Position = v2SpawnHere;
                            myPS_SPWN.Emit(Color.White);
                            myPS_R.Position = v2SpawnHere;
                            myPS_R.Emit(Color.White);
                            myEnemies.Remove(myEnemies[j]);
                            myEnemies.Remove(myEnemies[i]);
                            clsObject2D objSoundCheck = new clsObject2D();
                            objSoundCheck.Position = v2SpawnHere;
                            if (myCamera.IsOnScreen(objSoundCheck))
                            {
                                objGame.PlaySound("enemy_spawn");
                            }
                            bRestart = true;
                            break;
                        }
						if (myEnemies[i].enemyType == enEnemyType.Egg && myEnemies[j].enemyType == enEnemyType.Queen && score > 2500 || myEnemies[i].enemyType == enEnemyType.Queen && myEnemies[j].enemyType == enEnemyType.Egg && score > 2500)
						{
							Vector2 v2SpawnHere = new Vector2();
							v2SpawnHere.X = myEnemies[i].object2D.Position.X;
							v2SpawnHere.Y = myEnemies[i].object2D.Position.Y;
							myEnemies.Add(new stEnemy(v2SpawnHere, 0, Vector2.Zero, enEnemyType.King));
							myPS_SPWN.Position = v2SpawnHere;
							myPS_SPWN.Emit(Color.White);
							myPS_R.Position = v2SpawnHere;
							myPS_R.Emit(Color.White);
							myEnemies.Remove(myEnemies[j]);
							myEnemies.Remove(myEnemies[i]);

							clsObject2D objSoundCheck = new clsObject2D();
							objSoundCheck.Position = v2SpawnHere;
							if (myCamera.IsOnScreen(objSoundCheck))
							{
								objGame.PlaySound("enemy_spawn");
							}
							bRestart = true;
							break;
						}

					}

                }

                if (bRestart)
                {
                    i = -1;
                    continue;
                }

                bool bIsCollided = false;
                if(Vector2.Distance( myEnemies[i].object2D.Position, spShip.Position ) < 32)
                {
                    bIsCollided = true;
                }
                if( myEnemies[i].enemyType == enEnemyType.Snake )
                {
                    for (int j = 0; j < myEnemies[i].tail.Count; j++)
                    {
                        if (Vector2.Distance(myEnemies[i].tail[j], spShip.Position) < 32)
                        {
                            bIsCollided = true;
                        }
                    }
                }

                if (deathTimeOut == 0 && immuneTimeOut <= 0 )
                {
                    if (bIsCollided == true && lives != 0)
                    {
                        
                        shieldPower = shieldPower - ((int)myEnemies[i].enemyType + 1);
                        if (shieldPower <= 1 && shieldPower > 0)
                        {
                            objGame.PlaySound("voice_shields");
                            messageTimeOut = 3;
                            messageType = enMessageText.shields;
                            messageType2 = enMessageText.critical;
                            
                        }

                        if (shieldPower <= 0)
                        {
							deathTimeOut = 5;
							lives--;
                            spawnDeaths++;
							bLaserActive = false;
							bFiring = false;
							bLaserActive = false;
							pickUpCountPrimary = 0;
							pickUpCountSupport = 0;
							shieldPower = 4;

							objGame.PlaySound("bang_medium");

							myScoreText.Add(new stScoreText(spShip.Position, HitMessages[Random.RandomInteger(0, HitMessages.Count - 1)] ));


							Color cRand = new Color(Random.RandomFloat(), Random.RandomFloat(), Random.RandomFloat(), 1f);

							myPS_F.Position = spShip.Position;
							myPS_F.Emit(cRand, 5);
							myPS_FS.Position = spShip.Position;
							myPS_FS.Emit(cRand);
							myPS_R.Position = spShip.Position;
							myPS_R.Emit(Color.White);
							vibrationL = 1;
							vibrationR = 1;

							
						}
                        else
                        {
                            Color cRand = new Color(Random.RandomFloat(), Random.RandomFloat(), Random.RandomFloat(), 1f);

                            myPS_F.Position = spShip.Position;
                            myPS_F.Emit(cRand, (int) myEnemies[i].enemyType + 1);
                            myPS_FS.Position = spShip.Position;
                            myPS_FS.Emit(cRand);
                            myPS_R.Position = spShip.Position;
                            myPS_R.Emit(Color.White);
                            vibrationL = 1;
                            vibrationR = 1;
                            objGame.PlaySound("bang_small");
                        }

                        if ( myEnemies[i].enemyType != enEnemyType.Snake )
                            myEnemies.RemoveAt(i);

                        i = -1;
                        continue;
                    }
                }
                if (myEnemies[i].enemyType != enEnemyType.Vortex)
                {
					if (bLaserActive)
					{
						clsObject2D objTempEmit = new clsObject2D();
						objTempEmit.Position = spShip.Position;
						objTempEmit.Angle = spShip.Angle;
						for (int j = 0; j < 800; j += 25)
						{
							if (Vector2.Distance(myEnemies[i].object2D.Position, objTempEmit.Position) < 32)
							{
								Vector2 v2Score = myEnemies[i].object2D.Position;
								int iScore = 0;
								if (myEnemies[i].enemyType == enEnemyType.Swarmer)
								{
									iScore = 5;
								}
								if (myEnemies[i].enemyType == enEnemyType.Egg)
								{
									iScore = 10;
								}
								if (myEnemies[i].enemyType == enEnemyType.Drone)
								{
									iScore = 25;
								}
								if (myEnemies[i].enemyType == enEnemyType.Stealer)
								{
									iScore = 50;
								}
								if (myEnemies[i].enemyType == enEnemyType.Queen)
								{
									iScore = 100;
								}
								if (myEnemies[i].enemyType == enEnemyType.King)
								{
									iScore = 250;
								}
                                if (myEnemies[i].enemyType == enEnemyType.NMEShip)
                                {
                                    iScore = 150;
                                }
								iScore = iScore * multiplier;

								stEnemy stH = myEnemies[i];
								stH.hitPoints -= 0.2f * primaryWeapons[2].power;
								myEnemies[i] = stH;
								if (stH.hitPoints <= 0)
								{
									score += iScore;
									lifeScore += iScore;
									if (lifeScore >= 1000 * multiplier)
									{
										lifeScore = 0;
										multiplier += 1;
										objGame.PlaySound("bonus_multiplier");
										myScoreText.Add(new stScoreText(new Vector2(v2Score.X, v2Score.Y + 25), "Multiplier X " + multiplier.ToString()));
									}
									myScoreText.Add(new stScoreText(new Vector2(v2Score.X, v2Score.Y - 25), iScore.ToString()));

									Color cRand = new Color(Random.RandomFloat(), Random.RandomFloat(), Random.RandomFloat(), 1f);

									myPS_F.Position = v2Score;
									myPS_F.Emit(cRand, (int)myEnemies[i].enemyType + 1);
									myPS_FS.Position = v2Score;
									myPS_FS.Emit(cRand);
									myPS_R.Position = v2Score;
									myPS_R.Emit(Color.White);
									if (insideGrid(v2Score))
									{
										if (myEnemies[i].enemyType == enEnemyType.Drone)
										{
											if (Random.RandomFloat() > PICKUPCHANCE)
												myPickups.Add(new stPickup(v2Score, enPickUpType.Primary));
										}
										if (myEnemies[i].enemyType == enEnemyType.Stealer)
										{
											if (Random.RandomFloat() > PICKUPCHANCE)
												myPickups.Add(new stPickup(v2Score, enPickUpType.Secondary));
										}
										if (myEnemies[i].enemyType == enEnemyType.Queen)
										{
											if (Random.RandomFloat() > 0)
												myPickups.Add(new stPickup(v2Score, enPickUpType.EnergyBar));
										}
									}
									myEnemies.RemoveAt(i);


									objGame.PlaySound("bang_small");
									spawnKills++;
									vibrationL = 0.25f;
									bRestart = true;
									break;
								}
								myPS_WD.Position = v2Score;
								myPS_WD.Emit(new Color(1f, 0f, 0f, .25f), Random.RandomFloat() * 360);
								objGame.PlaySound("weapon_collide");
							}
							objTempEmit.MoveForward(25);
						}

						if (bRestart)
						{
							i = -1;
							continue;
						}
					}

					for (int j = 0; j < myProjectiles.Count; j++)
                    {
                        if (myProjectiles[j].bPlayerOwned == false && Vector2.Distance(spShip.Position, myProjectiles[j].object2D.Position) < 32 && deathTimeOut == 0 && immuneTimeOut <= 0)
                        {
                            myPS_WD.Position = spShip.Position;
                            myPS_WD.Emit(new Color(1f, 1f, 0f, .25f), myProjectiles[j].object2D.Angle + 180);
                            objGame.PlaySound("weapon_collide");
                            myProjectiles.RemoveAt(j);
                            shieldPower -= 1;

                            if (shieldPower <= 1 && shieldPower > 0)
                            {
                                objGame.PlaySound("weapon_upgrade");
                                objGame.PlaySound("voice_shields");
                                messageTimeOut = 3;
                                messageType = enMessageText.shields;
                                messageType2 = enMessageText.critical;
                            }

                            if (shieldPower <= 0)
                            {
                                deathTimeOut = 5;
                                lives--;
                                spawnDeaths++;
                                bLaserActive = false;
                                bFiring = false;
                                bLaserActive = false;
                                pickUpCountPrimary = 0;
                                pickUpCountSupport = 0;
                                shieldPower = 4;


                                objGame.PlaySound("bang_medium");

                                myScoreText.Add(new stScoreText(spShip.Position, HitMessages[Random.RandomInteger(0, HitMessages.Count - 1)]));


                                Color cRand = new Color(Random.RandomFloat(), Random.RandomFloat(), Random.RandomFloat(), 1f);

                                myPS_F.Position = spShip.Position;
                                myPS_F.Emit(cRand, 5);
                                myPS_FS.Position = spShip.Position;
                                myPS_FS.Emit(cRand);
                                myPS_R.Position = spShip.Position;
                                myPS_R.Emit(Color.White);
                                vibrationL = 1;
                                vibrationR = 1;
                            }

                            if (j >= myProjectiles.Count)
                                break;
                        }

                        if (myProjectiles[j].bPlayerOwned == true && Vector2.Distance(myEnemies[i].object2D.Position, myProjectiles[j].object2D.Position) < 32)
                        {
                            Vector2 v2Score = myEnemies[i].object2D.Position;
                            int iScore = 0;
                            if (myEnemies[i].enemyType == enEnemyType.Swarmer)
                            {
                                iScore = 5;
                            }
                            if (myEnemies[i].enemyType == enEnemyType.Egg)
                            {
                                iScore = 10;
                            }
                            if (myEnemies[i].enemyType == enEnemyType.Drone)
                            {
                                iScore = 25;
                            }
                            if (myEnemies[i].enemyType == enEnemyType.Stealer)
                            {
                                iScore = 50;
                            }
                            if (myEnemies[i].enemyType == enEnemyType.Queen)
                            {
                                iScore = 100;
                            }
                            if (myEnemies[i].enemyType == enEnemyType.King)
                            {
                                iScore = 250;
                            }
                            if (myEnemies[i].enemyType == enEnemyType.Snake)
                            {
                                iScore = 10;
                            }
                            if (myEnemies[i].enemyType == enEnemyType.NMEShip)
                            {
                                iScore = 150;
                            }
                            iScore = iScore * multiplier;


                            
                            stEnemy st = myEnemies[i];
                            st.hitPoints = st.hitPoints - myProjectiles[j].damage;

                            if (st.enemyType != enEnemyType.King)
                                st.velocity = st.velocity + myProjectiles[j].velocity / 5;
                            myEnemies[i] = st;


                            if ( st.hitPoints  <= 0)
                            {
                                score += iScore;
                                lifeScore += iScore;
                                if (lifeScore >= 500 * multiplier)
                                {
                                    lifeScore = 0;
                                    multiplier += 1;
                                    objGame.PlaySound("bonus_multiplier");
                                    myScoreText.Add(new stScoreText(new Vector2(v2Score.X, v2Score.Y + 25), "Multiplier X " + multiplier.ToString()));
                                }
                                myScoreText.Add(new stScoreText(new Vector2(v2Score.X, v2Score.Y - 25), iScore.ToString()));

                                Color cRand = new Color(Random.RandomFloat(), Random.RandomFloat(), Random.RandomFloat(), 1f);

                                myPS_F.Position = v2Score;
                                myPS_F.Emit(cRand, (int)myEnemies[i].enemyType + 1 );
                                myPS_FS.Position = v2Score;
                                myPS_FS.Emit(cRand);
                                myPS_R.Position = v2Score;
                                myPS_R.Emit(Color.White);
                                if (insideGrid(v2Score))
                                {
                                    if (myEnemies[i].enemyType == enEnemyType.Drone )
                                    {
                                        if (Random.RandomFloat() > PICKUPCHANCE)
                                            myPickups.Add(new stPickup(v2Score, enPickUpType.Primary));
                                    }
                                    if (myEnemies[i].enemyType == enEnemyType.Stealer)
                                    {
                                        if (Random.RandomFloat() > PICKUPCHANCE)
                                            myPickups.Add(new stPickup(v2Score, enPickUpType.Secondary));
                                    }
                                    if (myEnemies[i].enemyType == enEnemyType.Queen)
                                    {
                                        if (Random.RandomFloat() > 0)
                                            myPickups.Add(new stPickup(v2Score, enPickUpType.EnergyBar) );
                                    }
                                }

                                
                                objGame.PlaySound("bang_small");
                                if (myEnemies[i].enemyType != enEnemyType.Snake)
                                {  
                                    myEnemies.RemoveAt(i);
                                    spawnKills++;
                                }
                                else
                                {
                                    if (myEnemies[i].tail.Count > 0)
                                    {
                                        st = myEnemies[i];
                                        st.hitPoints = 2;
                                        st.tail.RemoveAt(myEnemies[i].tail.Count - 1);
                                        myEnemies[i] = st;
                                    }
                                    else
                                    {
                                        myEnemies.RemoveAt(i);
                                        spawnKills++;
                                    }
                                }
                                vibrationL = .25f;
                            }
                            myPS_WD.Position = v2Score;
                            myPS_WD.Emit(new Color(1f, 1f, 0f, .25f), myProjectiles[j].object2D.Angle + 180);
                            objGame.PlaySound("weapon_collide");
                            if (supportWeapons[0].power == 3 && myProjectiles[j].projectileType == enProjectileType.Missile)
                            {
                                for (int x = 0; x < 360; x += 45)
                                {
                                    clsObject2D objTemp = new clsObject2D();
                                    objTemp.Position = myProjectiles[j].object2D.Position;
                                    objTemp.Angle = x;
                                    objTemp.MoveForward(10);
                                    Vector2 v2Move = objTemp.Position - myProjectiles[j].object2D.Position;
                                    myProjectiles.Add(new stProjectile(myProjectiles[j].object2D.Position, spShip.Angle, v2Move, enProjectileType.Spread, 1));

                                }
                            }
                            myProjectiles.RemoveAt(j);

                            bRestart = true;
                            break;
                        }

                        if (myEnemies[i].enemyType == enEnemyType.Snake)
                        {
                            for (int k = 0; k < myEnemies[i].tail.Count; k++)
                            {
                                if (Vector2.Distance(myEnemies[i].tail[k], myProjectiles[j].object2D.Position) < 32)
                                {
                                    myPS_WD.Position = myProjectiles[j].object2D.Position;
                                    myPS_WD.Emit(new Color(1f, 1f, 0f, .25f), myProjectiles[j].object2D.Angle + 180);
                                    objGame.PlaySound("weapon_collide");
                                    myProjectiles.RemoveAt(j);
                                    bRestart = true;
                                    break;
                                }
                            }

                            if (bRestart)
                                break;
                        }

                    }

                    if (bRestart)
                    {
                        i = -1;
                        continue;
                    }
                }
            }

        }

        #endregion

    }
}
