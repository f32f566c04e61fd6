/*
 * Declares the state of a 2D game screen, clsGameScreenPlay_Classic, which derives from
 * clsGameScreen2D and implements iGameScreenPlay_Classic and iGameScreen2D. The fields fall into
 * three groups: two tuning constants, engine resources for drawing and effects, and gameplay
 * counters and flags. The resources include a camera, music and fonts, particle systems, a
 * refraction post-process with render targets, and space backgrounds. Every texture field has a
 * sprite field of the same name, and most visuals come with a separate Glow texture and sprite. No
 * field is initialised here, so each starts at its type's default value until it is assigned.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core._2D;
using AnarchyEngine.Core.Particles;
using AnarchyEngine.Core.RenderTargets;
using AnarchyEngine.Core.PostProcess;

namespace Nebulon.GameScreens
{
    #region GameScreen 2D Class

    public partial class clsGameScreenPlay_Classic : clsGameScreen2D, iGameScreenPlay_Classic, iGameScreen2D
    {
        #region Constants.. 
        /// <summary>
        /// PICKUPCHANCE is a float constant of 0.50. Being const, its value is compiled into each
        /// place that reads it, so changing it needs a rebuild of those uses.
        /// </summary>
        private const float PICKUPCHANCE = 0.50f;
        /// <summary>
        /// GRIDSIZE is an integer constant of 16 and is fixed at compile time.
        /// </summary>
        private const int   GRIDSIZE = 16;
        #endregion

        #region Declarations..
        /// <summary>
        /// The camera type is written fully qualified because its namespace is not among the using
        /// directives above.
        /// </summary>
        private AnarchyEngine.Core.Camera.clsCamera2D   myCamera;

        private Song                                sng_Music;
        private SpriteFont                          sfScoreFont, sfRankFont;

        /// <summary>
        /// These five particle systems are each of a distinct engine type, so every effect has its
        /// own instance.
        /// </summary>
        private AnarchyEngine.Core.Particles.clsParticleSystem2D_Firework                   myPS_F;
        private AnarchyEngine.Core.Particles.clsParticleSystem2D_FireworkSmoke             myPS_FS;
        private AnarchyEngine.Core.Particles.clsParticleSystem2D_Ripple                     myPS_R;
        private AnarchyEngine.Core.Particles.clsParticleSystem2D_Spawn                      myPS_SPWN;
        private AnarchyEngine.Core.Particles.clsParticleSystem2D_WeaponDebris               myPS_WD;

        /// <summary>
        /// These five particle systems are named after weapons, plus a trail system, and each also
        /// has its own engine type.
        /// </summary>
        private AnarchyEngine.Core.Particles.clsParticleSystem2D_Blaster                    myPS_BLASTER;
        private AnarchyEngine.Core.Particles.clsParticleSystem2D_Spread                     myPS_SPREAD;
        private AnarchyEngine.Core.Particles.clsParticleSystem2D_Laser                      myPS_LASER;
        private AnarchyEngine.Core.Particles.clsParticleSystem2D_Missile                    myPS_MISSILE;
        private AnarchyEngine.Core.Particles.clsParticleSystem2D_Trail                      myPS_TRAIL;

        /// <summary>
        /// The refraction post-process is declared next to two render targets, one named for
        /// refraction and one for the background.
        /// </summary>
        private AnarchyEngine.Core.PostProcess.clsPostProcess_Refract                       myPP_Refract;
        private AnarchyEngine.Core.RenderTargets.clsRenderTarget                            myRT_Refract;
        private AnarchyEngine.Core.RenderTargets.clsRenderTarget                            myRT_Background;

        private AnarchyEngine.Core._2D.clsSpaceClouds                                       myClouds;
        private AnarchyEngine.Core._2D.clsSpaceDust                                         myDust;

        /// <summary>
        /// The ship, refraction and grid visuals each pair a texture field with a sprite field, and
        /// the ship also has a glow layer.
        /// </summary>
        private AnarchyEngine.Core.Textures.clsTexture2D    txShip, txShipGlow, txRefract, txGrid;
        private AnarchyEngine.Core.Textures.clsTexture2D    txWeapon_Shot, txWeapon_ShotGlow;

        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spShip, spShipGlow, spRefract, spGrid;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spWeapon_Shot, spWeapon_ShotGlow;

        private AnarchyEngine.Core.Textures.clsTexture2D    txLaser, txLaserGlow;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spLaser, spLaserGlow;

        /// <summary>
        /// The enemy visuals A through G each follow the same four-field pattern: a texture and
        /// glow texture, plus a sprite and glow sprite.
        /// </summary>
        private AnarchyEngine.Core.Textures.clsTexture2D    txNME_A, txNME_AGlow;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spNME_A, spNME_AGlow;

        private AnarchyEngine.Core.Textures.clsTexture2D    txNME_B, txNME_BGlow;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spNME_B, spNME_BGlow;

        private AnarchyEngine.Core.Textures.clsTexture2D    txNME_C, txNME_CGlow;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spNME_C, spNME_CGlow;

        private AnarchyEngine.Core.Textures.clsTexture2D    txNME_D, txNME_DGlow;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spNME_D, spNME_DGlow;

        private AnarchyEngine.Core.Textures.clsTexture2D    txNME_E, txNME_EGlow;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spNME_E, spNME_EGlow;

        private AnarchyEngine.Core.Textures.clsTexture2D    txNME_F, txNME_FGlow;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spNME_F, spNME_FGlow;

        private AnarchyEngine.Core.Textures.clsTexture2D    txNME_G, txNME_GGlow;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spNME_G, spNME_GGlow;

        private AnarchyEngine.Core.Textures.clsTexture2D    txGetReady, txGetReadyGlow;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spGetReady, spGetReadyGlow;

        private AnarchyEngine.Core.Textures.clsTexture2D    txGameOver, txGameOverGlow;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spGameOver, spGameOverGlow;

        private AnarchyEngine.Core.Textures.clsTexture2D    txButtonX;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spButtonX;

        private AnarchyEngine.Core.Textures.clsTexture2D    txButtonY;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spButtonY;

        private AnarchyEngine.Core.Textures.clsTexture2D    txPKUP;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spPKUP;

        private AnarchyEngine.Core.Textures.clsTexture2D    txNRG, txNRG_Glow;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spNRG, spNRG_Glow;

        private AnarchyEngine.Core.Textures.clsTexture2D    txPowerBar, txPowerBarGlow;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spPowerBar, spPowerBarGlow;

        private AnarchyEngine.Core.Textures.clsTexture2D    txMissile, txMissileGlow;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spMissile, spMissileGlow;

        private AnarchyEngine.Core.Textures.clsTexture2D    txVortexA, txVortexB;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spVortexA, spVortexB;

        private AnarchyEngine.Core.Textures.clsTexture2D    txReticule;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spReticule;

        /// <summary>
        /// The four shield visuals are numbered 1 to 4 and have no glow variants.
        /// </summary>
        private AnarchyEngine.Core.Textures.clsTexture2D    txShield1, txShield2, txShield3, txShield4;
        private AnarchyEngine.Core.Sprites.clsSpriteStatic  spShield1, spShield2, spShield3, spShield4;
        #endregion

        #region Gameplay specific declarations..
        /// <summary>
        /// These floats hold timers, vibration strengths and spawn counters, and all of them start
        /// at 0.
        /// </summary>
        private float fireTimeOutPrimary, fireTimeOutSupport, vibrationL, vibrationR, spawnTimeOut, spawnKills, spawnDeaths, spawnAdaptive;
        /// <summary>
        /// These integers start at 0, so the score and the pickup counts begin empty until they are
        /// assigned.
        /// </summary>
        private int RankCalculator, maxEnemies, score, lifeScore, pickUpCountPrimary, pickUpCountSupport, currentWeaponPrimary;
        private float turnVel;
        /// <summary>
        /// bLaserActive starts as false.
        /// </summary>
        private bool bLaserActive;
        private float messageTimeOut;
        /// <summary>
        /// The two message fields start at the zero value of enMessageText.
        /// </summary>
        private enMessageText messageType;
        private enMessageText messageType2;

        /// <summary>
        /// These three Vector2 fields start at Vector2.Zero. retScreenOld sits next to retScreen,
        /// which allows a previous value to be kept for comparison.
        /// </summary>
        private Vector2                 retScreen, retScreenOld, retGame;
        /// <summary>
        /// bMouseControl and bFiring both start as false.
        /// </summary>
        private bool                    bMouseControl, bFiring;

        /// <summary>
        /// combatRank starts at the zero value of enCombatRank.
        /// </summary>
        private enCombatRank            combatRank;
        #endregion
    }
    #endregion
}
