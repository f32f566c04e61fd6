/*
 * Declares the state of a 2D game screen: two constants, a camera, music and fonts, ten particle
 * systems, a refraction post process with its render targets, and many textures, each matched by a
 * sprite of the same suffix. The counters at the end hold values that change while the screen
 * runs, such as fire and spawn timeouts, vibration levels, score, pickup counts, the current
 * weapon index, reticule positions and control flags. Apart from the two constants and
 * RankCalculator, no field is initialized here, so every other field holds its type default until
 * assigned.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AnarchyEngine;
using AnarchyEngine.Core;
using AnarchyEngine.Core._2D;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.Camera;
using AnarchyEngine.Core.Textures;
using AnarchyEngine.Core.Sprites;
using AnarchyEngine.Core.PostProcess;
using AnarchyEngine.Core.Particles;
using AnarchyEngine.Core.RenderTargets;
using Microsoft.Xna.Framework.Media;

namespace Nebulon.GameScreens
{
    public partial class clsGameScreenPlay_DualStick : clsGameScreen2D, iGameScreenPlay_DualStick
    {
        #region Fields 
            /// <summary>
            /// A compile-time float of 0.5, so it cannot be changed at run time; any change needs a
            /// rebuild.
            /// </summary>
            private const float PICKUPCHANCE = 0.5f;
            /// <summary>
            /// A compile-time int of 16, private to this class.
            /// </summary>
            private const int GRIDSIZE = 16;
            /// <summary>
            /// Null until assigned, like every reference field in this class.
            /// </summary>
            private clsCamera2D myCamera;
            private Song sng_Music;
            private SpriteFont sfScoreFont, sfRankFont;

            #region Particle Systems
                /// <summary>
                /// Ten particle systems, each of a distinct type, so a separate field per effect is
                /// needed rather than one shared collection.
                /// </summary>
                private clsParticleSystem2D_Firework myPS_F;
                private clsParticleSystem2D_FireworkSmoke myPS_FS;
                private clsParticleSystem2D_Ripple myPS_R;
                private clsParticleSystem2D_Spawn myPS_SPWN;
                private clsParticleSystem2D_WeaponDebris myPS_WD;
                private clsParticleSystem2D_Blaster myPS_BLASTER;
                private clsParticleSystem2D_Spread myPS_SPREAD;
                private clsParticleSystem2D_Laser myPS_LASER;
                private clsParticleSystem2D_Missile myPS_MISSILE;
                private clsParticleSystem2D_Trail myPS_TRAIL;        
            #endregion

            #region Post Processes
                /// <summary>
                /// The only post process declared here; myRT_Refract below is declared alongside it
                /// in the render target group.
                /// </summary>
                private clsPostProcess_Refract myPP_Refract;
            #endregion

            #region Render Targets
                /// <summary>
                /// Two render targets plus the clouds and dust objects, which are grouped with them
                /// under the render target region.
                /// </summary>
                private clsRenderTarget myRT_Refract;
                private clsRenderTarget myRT_Background;
                private clsSpaceClouds myClouds;
                private clsSpaceDust myDust;
            #endregion

            #region Textures
                /// <summary>
                /// Eight textures, listed in the same order as the eight sprites at the next group,
                /// so each txName has an spName counterpart.
                /// </summary>
                private clsTexture2D txShip,
                                     txShipGlow,
                                     txRefract,
                                     txGrid,
                                     txWeapon_Shot, txWeapon_ShotGlow,
                                     txLaser, txLaserGlow;
            #endregion

            #region Sprites
                /// <summary>
                /// Kept in the same order as the texture list above; adding a texture here without
                /// its sprite breaks that one-to-one pairing.
                /// </summary>
                private clsSpriteStatic spShip,
                                        spShipGlow,
                                        spRefract,
                                        spGrid,
                                        spWeapon_Shot, spWeapon_ShotGlow,
                                        spLaser, spLaserGlow;
            #endregion

            #region NEBULONS

                #region Textures
                    /// <summary>
                    /// Seven lettered variants, A to G, each with a Glow partner, giving fourteen
                    /// texture fields.
                    /// </summary>
                    private clsTexture2D txNME_A, txNME_AGlow,
                                         txNME_B, txNME_BGlow,
                                         txNME_C, txNME_CGlow,
                                         txNME_D, txNME_DGlow,
                                         txNME_E, txNME_EGlow,
                                         txNME_F, txNME_FGlow,
                                         txNME_G, txNME_GGlow;
                #endregion

                #region Sprites
                    /// <summary>
                    /// Fourteen sprites that mirror the fourteen textures above, letter for letter
                    /// and glow for glow.
                    /// </summary>
                    private clsSpriteStatic spNME_A, spNME_AGlow,
                                            spNME_B, spNME_BGlow,
                                            spNME_C, spNME_CGlow,
                                            spNME_D, spNME_DGlow,
                                            spNME_E, spNME_EGlow,
                                            spNME_F, spNME_FGlow,
                                            spNME_G, spNME_GGlow;
                #endregion

            #endregion

            #region Messages
 
                #region Textures
                    /// <summary>
                    /// Two message pairs, each with a Glow partner, giving four texture fields.
                    /// </summary>
                    private clsTexture2D txGetReady, txGetReadyGlow,
                                         txGameOver, txGameOverGlow;
                #endregion

                #region Sprites
                    private clsSpriteStatic spGetReady, spGetReadyGlow,
                                            spGameOver, spGameOverGlow;
                #endregion

            #endregion

            #region Buttons
                #region Textures
                    private clsTexture2D txButtonX, txButtonY;
                #endregion

                #region Sprites
                    private clsSpriteStatic spButtonX, spButtonY;
                #endregion
            #endregion

            #region PickUps
                #region Textures
                    /// <summary>
                    /// Seven pickup textures: one single texture followed by three base-and-Glow
                    /// pairs.
                    /// </summary>
                    private clsTexture2D txPKUP,
                                         txNRG, txNRG_Glow,
                                         txPowerBar, txPowerBarGlow,
                                         txMissile, txMissileGlow;
                #endregion

                #region Sprites

                    /// <summary>
                    /// Seven sprites in the same order as the seven pickup textures above.
                    /// </summary>
                    private clsSpriteStatic spPKUP,
                                        spNRG, spNRG_Glow,
                                        spPowerBar, spPowerBarGlow,
                                        spMissile, spMissileGlow;
                #endregion
            #endregion

            #region VORTEX
                #region Textures
                    private clsTexture2D txVortexA, txVortexB;
                #endregion
                #region Sprites
                    private clsSpriteStatic spVortexA, spVortexB;
                #endregion
            #endregion

            #region RETICULE

                #region Textures
                    private clsTexture2D txReticule;
                #endregion

                #region Sprites
                    private clsSpriteStatic spReticule;
                #endregion

            #endregion

            #region SHIELD REGIONS

                #region Textures
                    /// <summary>
                    /// Four numbered shield textures, matched one for one by the four sprites
                    /// below.
                    /// </summary>
                    private clsTexture2D txShield1, txShield2, txShield3, txShield4;
                #endregion

                #region Sprites
                    private clsSpriteStatic spShield1, spShield2, spShield3, spShield4;
                #endregion

            #endregion
                
            #region Counters
                /// <summary>
                /// All eight floats start at 0, so timeouts, vibration levels and spawn tallies
                /// begin cleared when the screen object is created.
                /// </summary>
                private float fireTimeOutPrimary, fireTimeOutSupport,
                              vibrationL, vibrationR,
                              spawnTimeOut, spawnKills, spawnDeaths, spawnAdaptive;
                /// <summary>
                /// RankCalculator holds the enemy cap before clamping; the rank derives from it.
                /// </summary>
                private int maxEnemies, RankCalculator = 0, score, lifeScore,
                            pickUpCountPrimary, pickUpCountSupport,
                            currentWeaponPrimary;
                /// <summary>
                /// A float that starts at 0.
                /// </summary>
                private float turnVel;
                /// <summary>
                /// Starts false.
                /// </summary>
                private bool bLaserActive;
                /// <summary>
                /// Starts at 0, the same as the fire and spawn timeouts above.
                /// </summary>
                private float messageTimeOut;
                /// <summary>
                /// Two values of the same enum, each starting at whichever member has the
                /// underlying value 0.
                /// </summary>
                private enMessageText messageType, messageType2;
                /// <summary>
                /// Three positions, each starting at Vector2.Zero.
                /// </summary>
                private Vector2 retScreen, retScreenOld, retGame;
                /// <summary>
                /// Both flags start false.
                /// </summary>
                private bool bMouseControl, bFiring;
                /// <summary>
                /// Starts at the enum member whose underlying value is 0.
                /// </summary>
                private enCombatRank combatRank;
            #endregion

        #endregion
    }
}
