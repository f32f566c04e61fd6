/*
 * Builds everything the dual-stick play screen needs before it can be shown, in one pass. The
 * camera comes first, because the world-space sprites, particle systems, clouds and dust all take
 * myCamera. HUD sprites such as the reticule, bars, buttons and banners instead get a null Camera.
 * Each texture is loaded before the sprite that takes it. The two render targets are initialised
 * before being wired into the refraction post-process. After music, weapon lists and fonts are set
 * up, the method blocks while the Guide is open and then for three more seconds, and only then
 * sets the screen state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.Camera;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Textures;
using AnarchyEngine.Core.Sprites;
using AnarchyEngine.Core.RenderTargets;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using AnarchyEngine.Core.Helpers;
using Microsoft.Xna.Framework.Input;
using AnarchyEngine.Core;
using AnarchyEngine.Core.Particles;
using AnarchyEngine.Core.PostProcess;
using AnarchyEngine.Core._2D;
using Nebulon;
using Microsoft.Xna.Framework.Storage;

namespace Nebulon.GameScreens
{
    public partial class clsGameScreenPlay_DualStick : clsGameScreen2D, iGameScreenPlay_DualStick
    {
        #region Initialisation
        /// <summary>
        /// Load Content
        /// </summary>
        protected override void LoadContent()
        {
            // Resources
            base.LoadContent();

            // These lines only add to HitMessages and never clear it, so each time this LoadContent
            // runs the same sixteen lines are appended again; they are plain text, so the order
            // here is the order they sit in the list.
            HitMessages.Add("That's gotta hurt.");
            HitMessages.Add("No pain, no gain.");
            HitMessages.Add("Ouch.");
            HitMessages.Add("User Error.  Please re-insert coffee.");
            HitMessages.Add("These aliens are gonna pay!");
            HitMessages.Add("Boom!");
            HitMessages.Add("Better luck next time.");
            HitMessages.Add("All your base are belong to us.");
            HitMessages.Add("Swirly Thing Alert!");
            HitMessages.Add("Mummy!");
            HitMessages.Add("Darn, I'm Good.  NOT.");
            HitMessages.Add("does..not..compute.");
            HitMessages.Add("<insert expletive>");
            HitMessages.Add("Whoops...");
            HitMessages.Add("Was that supposed to happen?");
            HitMessages.Add("AaaAarrggGGhh...");

            // The camera is created before any sprite or particle system because those objects
            // copy myCamera into their Camera property when they are built. If they were built
            // first, they would hold null or an older camera. The (400, 300) start position is
            // later replaced by the ship's (512, 512).
            myCamera = new clsCamera2D();
            myCamera.GameScreen = this;
            myCamera.Position = new Vector2(400, 300);
            myCamera.Initialise();

            // LoadTXT is called once for each of eleven names. These calls touch none of the
            // textures or sprites below, so moving them does not change the later steps.
            LoadTXT("blaster");
            LoadTXT("plasma");
            LoadTXT("laser");
            LoadTXT("missiles");
            LoadTXT("bomb");
            LoadTXT("unlocked");
            LoadTXT("upgraded");
            LoadTXT("life");
            LoadTXT("energy");
            LoadTXT("shields");
            LoadTXT("critical");

            // Every texture follows the same three steps: construct it, set GameScreen to this
            // screen, then LoadContent with a path relative to the content root. The backslash is
            // escaped in the C# string. Most visible objects load a base texture and a separate
            // "_glow" texture, which are later drawn through two sprites.
            txShip = new clsTexture2D(); txShip.GameScreen = this; txShip.LoadContent("Textures\\ship");
            
            txShipGlow = new clsTexture2D(); txShipGlow.GameScreen = this; txShipGlow.LoadContent("Textures\\ship_glow");
            
            
            txRefract = new clsTexture2D(); txRefract.GameScreen = this; txRefract.LoadContent("Textures\\refracter");
            
            txGrid = new clsTexture2D(); txGrid.GameScreen = this; txGrid.LoadContent("Textures\\grid");
            
            txWeapon_Shot = new clsTexture2D(); txWeapon_Shot.GameScreen = this; txWeapon_Shot.LoadContent("Textures\\weapon_shot");
            
            txWeapon_ShotGlow = new clsTexture2D(); txWeapon_ShotGlow.GameScreen = this; txWeapon_ShotGlow.LoadContent("Textures\\weapon_shot_glow");
            
            txLaser = new clsTexture2D(); txLaser.GameScreen = this; txLaser.LoadContent("Textures\\weapon_laser");
            
            txLaserGlow = new clsTexture2D(); txLaserGlow.GameScreen = this; txLaserGlow.LoadContent("Textures\\weapon_laser_glow");
            
            txReticule = new clsTexture2D(); txReticule.GameScreen = this; txReticule.LoadContent("Textures\\reticule");

            // The reticule's Camera is set to null, unlike the world sprites that take myCamera.
            // Its colour is white at alpha 0.25, and Color's float constructor takes each channel
            // from 0 to 1.
            spReticule = new clsSpriteStatic(); spReticule.GameScreen = this; spReticule.Camera = null; spReticule.Texture = txReticule; spReticule.Scale = 0.5f;
            spReticule.Color = new Color(1f, 1f, 1f, 0.25f);
            spReticule.Initialise();
            
            txNME_A = new clsTexture2D(); txNME_A.GameScreen = this; txNME_A.LoadContent("Textures\\nmeA");

            txNME_AGlow = new clsTexture2D(); txNME_AGlow.GameScreen = this; txNME_AGlow.LoadContent("Textures\\nmeA_glow");
            
            txNME_B = new clsTexture2D(); txNME_B.GameScreen = this; txNME_B.LoadContent("Textures\\nmeB");

            txNME_BGlow = new clsTexture2D(); txNME_BGlow.GameScreen = this; txNME_BGlow.LoadContent("Textures\\nmeB_glow");
            
            txNME_C = new clsTexture2D(); txNME_C.GameScreen = this; txNME_C.LoadContent("Textures\\nmeC");

            txNME_CGlow = new clsTexture2D(); txNME_CGlow.GameScreen = this; txNME_CGlow.LoadContent("Textures\\nmeC_glow");
            
            txNME_D = new clsTexture2D(); txNME_D.GameScreen = this; txNME_D.LoadContent("Textures\\nmeD");

            txNME_DGlow = new clsTexture2D(); txNME_DGlow.GameScreen = this; txNME_DGlow.LoadContent("Textures\\nmeD_glow");
            
            txNME_E = new clsTexture2D(); txNME_E.GameScreen = this; txNME_E.LoadContent("Textures\\nmeE");

            txNME_EGlow = new clsTexture2D(); txNME_EGlow.GameScreen = this; txNME_EGlow.LoadContent("Textures\\nmeE_glow");
            
            txNME_F = new clsTexture2D(); txNME_F.GameScreen = this; txNME_F.LoadContent("Textures\\nmeF");

            txNME_FGlow = new clsTexture2D(); txNME_FGlow.GameScreen = this; txNME_FGlow.LoadContent("Textures\\nmeF_glow");
            
            txNME_G = new clsTexture2D(); txNME_G.GameScreen = this; txNME_G.LoadContent("Textures\\nmeG");

            txNME_GGlow = new clsTexture2D(); txNME_GGlow.GameScreen = this; txNME_GGlow.LoadContent("Textures\\nmeG_glow");
            
            // The pickup texture comes from the shared Core particle folder rather than the game's
            // own Textures folder. Renaming or moving that core asset would break this load.
            txPKUP = new clsTexture2D(); txPKUP.GameScreen = this; txPKUP.LoadContent("Core\\Textures\\Particles\\spawn");

            txPowerBar = new clsTexture2D(); txPowerBar.GameScreen = this; txPowerBar.LoadContent("Textures\\powerbar");
            
            txPowerBarGlow = new clsTexture2D(); txPowerBarGlow.GameScreen = this; txPowerBarGlow.LoadContent("Textures\\powerbar_glow");
            
            txNRG = new clsTexture2D(); txNRG.GameScreen = this; txNRG.LoadContent("Textures\\nrg_bar");
            
            txNRG_Glow = new clsTexture2D(); txNRG_Glow.GameScreen = this; txNRG_Glow.LoadContent("Textures\\nrg_bar_glow");
            
            txGetReady = new clsTexture2D(); txGetReady.GameScreen = this; txGetReady.LoadContent("Textures\\getready");
            
            txGetReadyGlow = new clsTexture2D(); txGetReadyGlow.GameScreen = this; txGetReadyGlow.LoadContent("Textures\\getready_glow");
            
            txGameOver = new clsTexture2D(); txGameOver.GameScreen = this; txGameOver.LoadContent("Textures\\GameOver");
            
            txGameOverGlow = new clsTexture2D(); txGameOverGlow.GameScreen = this; txGameOverGlow.LoadContent("Textures\\GameOver_glow");

            // Both button textures are loaded from the Core small face-button set and are used
            // later by the spButtonX and spButtonY HUD sprites.
            txButtonX = new clsTexture2D(); txButtonX.GameScreen = this; txButtonX.LoadContent("Core\\Textures\\XNAButtons\\Small\\small_face_x");
            
            txButtonY = new clsTexture2D(); txButtonY.GameScreen = this; txButtonY.LoadContent("Core\\Textures\\XNAButtons\\Small\\small_face_y");
            
            txMissile = new clsTexture2D(); txMissile.GameScreen = this; txMissile.LoadContent("Textures\\weapon_missile");
            
            txMissileGlow = new clsTexture2D(); txMissileGlow.GameScreen = this; txMissileGlow.LoadContent("Textures\\weapon_missile_glow");

            // Both vortex textures come from the Core effects folder. spVortexA and spVortexB near
            // the end of the method use them with different scales.
            txVortexA = new clsTexture2D(); txVortexA.GameScreen = this; txVortexA.LoadContent("Core\\Textures\\Effects\\vortex_a");
            txVortexB = new clsTexture2D(); txVortexB.GameScreen = this; txVortexB.LoadContent("Core\\Textures\\Effects\\vortex_b");

            //Shields
            txShield1 = new clsTexture2D(); txShield1.GameScreen = this; txShield1.LoadContent("Textures\\shield_1");
            txShield2 = new clsTexture2D(); txShield2.GameScreen = this; txShield2.LoadContent("Textures\\shield_2");
            txShield3 = new clsTexture2D(); txShield3.GameScreen = this; txShield3.LoadContent("Textures\\shield_3");
            txShield4 = new clsTexture2D(); txShield4.GameScreen = this; txShield4.LoadContent("Textures\\shield_4");

            // The four shield sprites differ only in texture. Each is white at alpha 0.1 and scale
            // 1, and none has its Camera assigned here.
            spShield1 = new clsSpriteStatic(); spShield1.GameScreen = this; spShield1.Texture = txShield1; spShield1.Color = new Color(1f, 1f, 1f, 0.1f); spShield1.Scale = 1f;
            spShield1.Initialise();
            spShield2 = new clsSpriteStatic(); spShield2.GameScreen = this; spShield2.Texture = txShield2; spShield2.Color = new Color(1f, 1f, 1f, 0.1f); spShield2.Scale = 1f;
            spShield2.Initialise();
            spShield3 = new clsSpriteStatic(); spShield3.GameScreen = this; spShield3.Texture = txShield3; spShield3.Color = new Color(1f, 1f, 1f, 0.1f); spShield3.Scale = 1f;
            spShield3.Initialise();
            spShield4 = new clsSpriteStatic(); spShield4.GameScreen = this; spShield4.Texture = txShield4; spShield4.Color = new Color(1f, 1f, 1f, 0.1f); spShield4.Scale = 1f;
            spShield4.Initialise();

            // Each shield is centred horizontally and placed 64 pixels below the top of the
            // title-safe area. Width / 2f is a float division, so a 1281-pixel-wide viewport gives
            // x = 640.5. A 720-high viewport whose safe area starts at 36 gives y = 100. All four
            // get the same position, so they draw stacked on one spot.
            spShield1.Position = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2f, objGame.GraphicsDevice.Viewport.TitleSafeArea.Top + 64);
            spShield2.Position = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2f, objGame.GraphicsDevice.Viewport.TitleSafeArea.Top + 64);
            spShield3.Position = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2f, objGame.GraphicsDevice.Viewport.TitleSafeArea.Top + 64);
            spShield4.Position = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2f, objGame.GraphicsDevice.Viewport.TitleSafeArea.Top + 64);

            // The ship body and its glow share scale 1.5 and start position. The body is drawn at
            // half alpha and the glow fully opaque, so the glow dominates. The (400, 300) set here
            // is overwritten near the end, where the ship moves to (512, 512).
            spShip = new clsSpriteStatic(); spShip.GameScreen = this; spShip.Camera = this.myCamera; spShip.Texture = txShip;
            spShip.Position = new Vector2(400, 300);
            spShip.Scale = 1.5f;
            spShip.Color = new Color(1f, 1f, 1f, 0.5f);
            spShip.Initialise();

            spShipGlow = new clsSpriteStatic(); spShipGlow.GameScreen = this; spShipGlow.Camera = this.myCamera; spShipGlow.Texture = txShipGlow;
            spShipGlow.Position = new Vector2(400, 300);
            spShipGlow.Scale = 1.5f;
            spShipGlow.Color = new Color(1f, 1f, 1f, 1f);
            spShipGlow.Initialise();

            // spRefract gets no Camera assignment at all, neither myCamera nor null, so it keeps
            // whatever value the sprite starts with.
            spRefract = new clsSpriteStatic(); spRefract.GameScreen = this; spRefract.Texture = txRefract;
            spRefract.Position = new Vector2(400, 300);
            spRefract.Scale = 1f;
            spRefract.Color = new Color(1f, 1f, 1f, 1f);
            spRefract.Initialise();

            // The grid is tied to the camera and drawn at alpha 0.05, making it a very faint
            // backdrop.
            spGrid = new clsSpriteStatic(); spGrid.GameScreen = this;
            spGrid.Camera = myCamera; spGrid.Texture = txGrid;
            spGrid.Position = new Vector2(400, 300);
            spGrid.Scale = 1f;
            spGrid.Color = new Color(1f, 1f, 1f, 0.05f);
            spGrid.Initialise();

            // The weapon sprite pairs share a pattern. The body is white at alpha 0.25, and the
            // glow is coloured at alpha 0.5. The shot body uses scale 0.5 and its glow scale 1, so
            // the glow is twice the body's size.
            spWeapon_Shot = new clsSpriteStatic(); spWeapon_Shot.GameScreen = this;
            spWeapon_Shot.Camera = myCamera; spWeapon_Shot.Texture = txWeapon_Shot;
            spWeapon_Shot.Scale = 0.5f;
            spWeapon_Shot.Color = new Color(1f, 1f, 1f, 0.25f);
            spWeapon_Shot.Initialise();

            spWeapon_ShotGlow = new clsSpriteStatic(); spWeapon_ShotGlow.GameScreen = this;
            spWeapon_ShotGlow.Camera = myCamera; spWeapon_ShotGlow.Texture = txWeapon_ShotGlow;
            spWeapon_ShotGlow.Scale = 1f;
            spWeapon_ShotGlow.Color = new Color(1f, 1f, 0f, 0.5f);
            spWeapon_ShotGlow.Initialise();

            spLaser = new clsSpriteStatic(); spLaser.GameScreen = this;
            spLaser.Camera = myCamera; spLaser.Texture = txLaser;
            spLaser.Scale = 1f;
            spLaser.Color = new Color(1f, 1f, 1f, 0.25f);
            spLaser.Initialise();

            // The laser glow is pure blue (0, 0, 1), while the shot and missile glows are yellow
            // (1, 1, 0).
            spLaserGlow = new clsSpriteStatic(); spLaserGlow.GameScreen = this;
            spLaserGlow.Camera = myCamera; spLaserGlow.Texture = txLaserGlow;
            spLaserGlow.Scale = 1f;
            spLaserGlow.Color = new Color(0f, 0f, 1f, 0.5f);
            spLaserGlow.Initialise();

            // The missile pair copies the shot pair's scales and colours exactly: a 0.5 white body
            // at 0.25 alpha and a 1.0 yellow glow at 0.5 alpha.
            spMissile = new clsSpriteStatic(); spMissile.GameScreen = this;
            spMissile.Camera = myCamera; spMissile.Texture = txMissile;
            spMissile.Scale = 0.5f;
            spMissile.Color = new Color(1f, 1f, 1f, 0.25f);
            spMissile.Initialise();

            spMissileGlow = new clsSpriteStatic(); spMissileGlow.GameScreen = this;
            spMissileGlow.Camera = myCamera; spMissileGlow.Texture = txMissileGlow;
            spMissileGlow.Scale = 1f;
            spMissileGlow.Color = new Color(1f, 1f, 0f, 0.5f);
            spMissileGlow.Initialise();

            // All seven enemy types, A to G, use the same settings. The body is at scale 0.75 and
            // yellow with alpha 0.5. The glow is at scale 0.85 and yellow with alpha 0.25, about
            // 13% larger (0.85 / 0.75). A change meant for every enemy has to be made in all
            // fourteen blocks.
            spNME_A = new clsSpriteStatic(); spNME_A.GameScreen = this;
            spNME_A.Camera = myCamera; spNME_A.Texture = txNME_A;
            spNME_A.Scale = 0.75f;
            spNME_A.Color = new Color(1f, 1f, 0f, 0.5f);
            spNME_A.Initialise();

            spNME_AGlow = new clsSpriteStatic(); spNME_AGlow.GameScreen = this;
            spNME_AGlow.Camera = myCamera; spNME_AGlow.Texture = txNME_AGlow;
            spNME_AGlow.Scale = 0.85f;
            spNME_AGlow.Color = new Color(1f, 1f, 0f, 0.25f);
            spNME_AGlow.Initialise();

            spNME_B = new clsSpriteStatic(); spNME_B.GameScreen = this;
            spNME_B.Camera = myCamera; spNME_B.Texture = txNME_B;
            spNME_B.Scale = 0.75f;
            spNME_B.Color = new Color(1f, 1f, 0f, 0.5f);
            spNME_B.Initialise();

            spNME_BGlow = new clsSpriteStatic(); spNME_BGlow.GameScreen = this;
            spNME_BGlow.Camera = myCamera; spNME_BGlow.Texture = txNME_BGlow;
            spNME_BGlow.Scale = 0.85f;
            spNME_BGlow.Color = new Color(1f, 1f, 0f, 0.25f);
            spNME_BGlow.Initialise();

            spNME_C = new clsSpriteStatic(); spNME_C.GameScreen = this;
            spNME_C.Camera = myCamera; spNME_C.Texture = txNME_C;
            spNME_C.Scale = 0.75f;
            spNME_C.Color = new Color(1f, 1f, 0f, 0.5f);
            spNME_C.Initialise();

            spNME_CGlow = new clsSpriteStatic(); spNME_CGlow.GameScreen = this;
            spNME_CGlow.Camera = myCamera; spNME_CGlow.Texture = txNME_CGlow;
            spNME_CGlow.Scale = 0.85f;
            spNME_CGlow.Color = new Color(1f, 1f, 0f, 0.25f);
            spNME_CGlow.Initialise();

            spNME_D = new clsSpriteStatic(); spNME_D.GameScreen = this;
            spNME_D.Camera = myCamera; spNME_D.Texture = txNME_D;
            spNME_D.Scale = 0.75f;
            spNME_D.Color = new Color(1f, 1f, 0f, 0.5f);
            spNME_D.Initialise();

            spNME_DGlow = new clsSpriteStatic(); spNME_DGlow.GameScreen = this;
            spNME_DGlow.Camera = myCamera; spNME_DGlow.Texture = txNME_DGlow;
            spNME_DGlow.Scale = 0.85f;
            spNME_DGlow.Color = new Color(1f, 1f, 0f, 0.25f);
            spNME_DGlow.Initialise();

            spNME_E = new clsSpriteStatic(); spNME_E.GameScreen = this;
            spNME_E.Camera = myCamera; spNME_E.Texture = txNME_E;
            spNME_E.Scale = 0.75f;
            spNME_E.Color = new Color(1f, 1f, 0f, 0.5f);
            spNME_E.Initialise();

            spNME_EGlow = new clsSpriteStatic(); spNME_EGlow.GameScreen = this;
            spNME_EGlow.Camera = myCamera; spNME_EGlow.Texture = txNME_EGlow;
            spNME_EGlow.Scale = 0.85f;
            spNME_EGlow.Color = new Color(1f, 1f, 0f, 0.25f);
            spNME_EGlow.Initialise();

            spNME_F = new clsSpriteStatic(); spNME_F.GameScreen = this;
            spNME_F.Camera = myCamera; spNME_F.Texture = txNME_F;
            spNME_F.Scale = 0.75f;
            spNME_F.Color = new Color(1f, 1f, 0f, 0.5f);
            spNME_F.Initialise();

            spNME_FGlow = new clsSpriteStatic(); spNME_FGlow.GameScreen = this;
            spNME_FGlow.Camera = myCamera; spNME_FGlow.Texture = txNME_FGlow;
            spNME_FGlow.Scale = 0.85f;
            spNME_FGlow.Color = new Color(1f, 1f, 0f, 0.25f);
            spNME_FGlow.Initialise();

            spNME_G = new clsSpriteStatic(); spNME_G.GameScreen = this;
            spNME_G.Camera = myCamera; spNME_G.Texture = txNME_G;
            spNME_G.Scale = 0.75f;
            spNME_G.Color = new Color(1f, 1f, 0f, 0.5f);
            spNME_G.Initialise();

            spNME_GGlow = new clsSpriteStatic(); spNME_GGlow.GameScreen = this;
            spNME_GGlow.Camera = myCamera; spNME_GGlow.Texture = txNME_GGlow;
            spNME_GGlow.Scale = 0.85f;
            spNME_GGlow.Color = new Color(1f, 1f, 0f, 0.25f);
            spNME_GGlow.Initialise();

            // The pickup sprite is camera-tied, drawn small at scale 0.25, and yellow at alpha
            // 0.75.
            spPKUP = new clsSpriteStatic(); spPKUP.GameScreen = this;
            spPKUP.Camera = myCamera; spPKUP.Texture = txPKUP;
            spPKUP.Scale = 0.25f;
            spPKUP.Color = new Color(1f, 1f, 0f, 0.75f);
            spPKUP.Initialise();

            // The banner sprites take a null Camera and get X and Y after Initialise. Width / 2
            // here is an integer division before assignment, so a 1281-pixel viewport gives 640.
            // This differs from the shields' 640.5.
            spGetReady = new clsSpriteStatic(); spGetReady.GameScreen = this;
            spGetReady.Camera = null;
            spGetReady.Texture = txGetReady;
            spGetReady.Scale = 1f;
            spGetReady.Color = new Color(1f, 1f, 1f, 1f);
            spGetReady.Initialise();
            spGetReady.X = objGame.GraphicsDevice.Viewport.Width / 2;
            spGetReady.Y = objGame.GraphicsDevice.Viewport.Height / 2;

            // The glow banner is set up exactly like spGetReady, with the same centre and scale,
            // so the two overlap when drawn.
            spGetReadyGlow = new clsSpriteStatic();
            spGetReadyGlow.GameScreen = this;
            spGetReadyGlow.Camera = null;
            spGetReadyGlow.Texture = txGetReadyGlow;
            spGetReadyGlow.Scale = 1f;
            spGetReadyGlow.Color = new Color(1f, 1f, 1f, 1f);
            spGetReadyGlow.Initialise();
            spGetReadyGlow.X = objGame.GraphicsDevice.Viewport.Width / 2;
            spGetReadyGlow.Y = objGame.GraphicsDevice.Viewport.Height / 2;

            // The game-over pair mirrors the get-ready pair: a null Camera, full white colour,
            // scale 1, and centred with the same integer division.
            spGameOver = new clsSpriteStatic(); spGameOver.GameScreen = this;
            spGameOver.Camera = null;
            spGameOver.Texture = txGameOver;
            spGameOver.Scale = 1f;
            spGameOver.Color = new Color(1f, 1f, 1f, 1f);
            spGameOver.Initialise();
            spGameOver.X = objGame.GraphicsDevice.Viewport.Width / 2;
            spGameOver.Y = objGame.GraphicsDevice.Viewport.Height / 2;

            spGameOverGlow = new clsSpriteStatic();
            spGameOverGlow.GameScreen = this;
            spGameOverGlow.Camera = null;
            spGameOverGlow.Texture = txGameOverGlow;
            spGameOverGlow.Scale = 1f;
            spGameOverGlow.Color = new Color(1f, 1f, 1f, 1f);
            spGameOverGlow.Initialise();
            spGameOverGlow.X = objGame.GraphicsDevice.Viewport.Width / 2;
            spGameOverGlow.Y = objGame.GraphicsDevice.Viewport.Height / 2;

            // The power bar body is drawn at alpha 0.25 and its glow at full alpha, matching the
            // body-and-glow pattern of the world sprites.
            spPowerBar = new clsSpriteStatic(); spPowerBar.GameScreen = this;
            spPowerBar.Camera = null;
            spPowerBar.Texture = txPowerBar;
            spPowerBar.Scale = 1f;
            spPowerBar.Color = new Color(1f, 1f, 1f, 0.25f);
            spPowerBar.Initialise();

            spPowerBarGlow = new clsSpriteStatic(); spPowerBarGlow.GameScreen = this;
            spPowerBarGlow.Camera = null;
            spPowerBarGlow.Texture = txPowerBarGlow;
            spPowerBarGlow.Scale = 1f;
            spPowerBarGlow.Color = new Color(1f, 1f, 1f, 1f);
            spPowerBarGlow.Initialise();

            // Neither energy-bar sprite has its Color assigned here, so both keep whatever colour
            // a new sprite starts with.
            spNRG = new clsSpriteStatic(); spNRG.GameScreen = this;
            spNRG.Camera = null;
            spNRG.Texture = txNRG;
            spNRG.Scale = 1f;
            spNRG.Initialise();

            spNRG_Glow = new clsSpriteStatic(); spNRG_Glow.GameScreen = this;
            spNRG_Glow.Camera = null;
            spNRG_Glow.Texture = txNRG_Glow;
            spNRG_Glow.Scale = 1f;
            spNRG_Glow.Initialise();

            // Both button sprites are HUD items with a null Camera, drawn at half scale. Their
            // positions are not set here.
            spButtonX = new clsSpriteStatic(); spButtonX.GameScreen = this;
            spButtonX.Camera = null;
            spButtonX.Texture = txButtonX;
            spButtonX.Scale = 0.5f;
            spButtonX.Initialise();

            spButtonY = new clsSpriteStatic(); spButtonY.GameScreen = this;
            spButtonY.Camera = null;
            spButtonY.Texture = txButtonY;
            spButtonY.Scale = 0.5f;
            spButtonY.Initialise();

            // Both vortex sprites follow the camera. A is drawn at scale 2 and B at scale 1.
            // Neither gets a Position or Color here.
            spVortexA = new clsSpriteStatic(); spVortexA.GameScreen = this; spVortexA.Camera = myCamera; spVortexA.Texture = this.txVortexA; spVortexA.Scale = 2f;
            spVortexA.Initialise();
            spVortexB = new clsSpriteStatic(); spVortexB.GameScreen = this; spVortexB.Camera = myCamera; spVortexB.Texture = this.txVortexB; spVortexB.Scale = 1f;
            spVortexB.Initialise();

            // Only the firework, firework-smoke and ripple systems get a Position, set after
            // Initialise to (400, 300). The spawn, debris, weapon and trail systems below are left
            // at whatever Initialise gives them.
            myPS_F = new clsParticleSystem2D_Firework(); myPS_F.GameScreen = this; myPS_F.Camera = myCamera;
            myPS_F.Initialise(); myPS_F.Position = new Vector2(400, 300);

            myPS_FS = new clsParticleSystem2D_FireworkSmoke(); myPS_FS.GameScreen = this; myPS_FS.Camera = myCamera;
            myPS_FS.Initialise(); myPS_FS.Position = new Vector2(400, 300);

            myPS_R = new clsParticleSystem2D_Ripple(); myPS_R.GameScreen = this; myPS_R.Camera = myCamera;
            myPS_R.Initialise(); myPS_R.Position = new Vector2(400, 300);

            // These systems are only created, bound to the screen and camera, and initialised
            // here. Nothing is emitted from them in this method.
            myPS_SPWN = new clsParticleSystem2D_Spawn(); myPS_SPWN.GameScreen = this; myPS_SPWN.Camera = myCamera;
            myPS_SPWN.Initialise();

            myPS_WD = new clsParticleSystem2D_WeaponDebris(); myPS_WD.GameScreen = this; myPS_WD.Camera = myCamera;
            myPS_WD.Initialise();

            myPS_BLASTER = new clsParticleSystem2D_Blaster(); myPS_BLASTER.GameScreen = this; myPS_BLASTER.Camera = myCamera;
            myPS_BLASTER.Initialise();

            myPS_SPREAD = new clsParticleSystem2D_Spread(); myPS_SPREAD.GameScreen = this; myPS_SPREAD.Camera = myCamera;
            myPS_SPREAD.Initialise();

            myPS_LASER = new clsParticleSystem2D_Laser(); myPS_LASER.GameScreen = this; myPS_LASER.Camera = myCamera;
            myPS_LASER.Initialise();

            myPS_MISSILE = new clsParticleSystem2D_Missile(); myPS_MISSILE.GameScreen = this; myPS_MISSILE.Camera = myCamera;
            myPS_MISSILE.Initialise();

            myPS_TRAIL = new clsParticleSystem2D_Trail(); myPS_TRAIL.GameScreen = this; myPS_TRAIL.Camera = myCamera;
            myPS_TRAIL.Initialise();

            // Both render targets are initialised before the post-process is wired to them. That
            // way myPP_Refract receives targets that have already been set up.
            myRT_Refract = new clsRenderTarget(); myRT_Refract.GameScreen = this;
            myRT_Refract.Initialise();

            myRT_Background = new clsRenderTarget(); myRT_Background.GameScreen = this;
            myRT_Background.Initialise();

            // The refraction post-process is loaded with a null argument, then initialised. Only
            // after that is it given the background target as InPut and the refraction target as
            // Refraction, which is the pairing it reads from.
            myPP_Refract = new clsPostProcess_Refract(); myPP_Refract.GameScreen = this;
            myPP_Refract.LoadContent(null);
            myPP_Refract.Initialise();
            myPP_Refract.InPut = myRT_Background;
            myPP_Refract.Refraction = myRT_Refract;

            // The clouds and dust take the camera like the world sprites, so they must be created
            // after myCamera exists.
            myClouds = new clsSpaceClouds(); myClouds.GameScreen = this; myClouds.Camera = myCamera;
            myClouds.Initialise();

            myDust = new clsSpaceDust(); myDust.GameScreen = this; myDust.Camera = myCamera;
            myDust.Initialise();

            // The ship is moved to (512, 512) and the camera is then given the ship's position.
            // Vector2 is a struct, so the camera receives a copy. Later ship moves do not carry
            // the camera along through this assignment.
            spShip.Position = new Vector2(512, 512);
            myCamera.Position = spShip.Position;

            // The song asset name is "Audio\Music\G" plus the number RandomInteger(1, 4) returns.
            // For example, 2 loads "Audio\Music\G2". Every number it can return needs a matching
            // song asset.
            sng_Music = objGame.Content.Load<Song>("Audio\\Music\\G" + AnarchyEngine.Core.Helpers.Random.RandomInteger(1, 4).ToString());
            // Playback starts here, before the fonts load and before the waits at the end. Music
            // is therefore already playing while the screen is still loading.
            MediaPlayer.Play(sng_Music);

            // Weapon entries are appended, never cleared, just like HitMessages. Among the
            // primaries, only Shot has 1 as its first argument, while Spread and Laser have 0. The
            // second argument is 2 for Shot and Spread and 0.2 for Laser.
            primaryWeapons.Add(new stWeapon(1, 2F, enProjectileType.Shot));
            primaryWeapons.Add(new stWeapon(0, 2F, enProjectileType.Spread));
            primaryWeapons.Add(new stWeapon(0, 0.2F, enProjectileType.Laser));

            // The single support weapon, Missile, is created with 0 as its first argument and 8 as
            // its second.
            supportWeapons.Add(new stWeapon(0, 8F, enProjectileType.Missile));

            // Load ScoreFont Font
            sfScoreFont = objGame.Content.Load<SpriteFont>("Fonts\\ScoreFont");
            // Both fonts load from the game's content manager, like the song, rather than through
            // a clsTexture2D wrapper.
            sfRankFont = objGame.Content.Load<SpriteFont>("Fonts\\RankFont");

            // The thread running LoadContent checks Guide.IsVisible every 500 ms and blocks until
            // the Guide closes. For example, if the Guide closes after 1.2 s, the checks at 0, 0.5
            // and 1.0 s each sleep, and the check at 1.5 s exits. Adding the fixed 3000 ms sleep
            // after it means at least 4.5 s pass before the screen state changes.
            while (Guide.IsVisible) { System.Threading.Thread.Sleep(500); }
            // This fixed three-second sleep always runs, even when the Guide was never open. The
            // shortest possible wait before the state is set is therefore 3 seconds.
            System.Threading.Thread.Sleep(3000);
            // The screen is set to its loaded state, from which it fades in, only after all content
            // is loaded and both waits have finished. This is the last step, so nothing updates
            // while the fields above are still being filled in.
            myState = enGameScreenState.Visible;
        }
        #endregion
    }
}
