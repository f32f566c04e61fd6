/*
 * Builds every asset the classic play screen needs in one pass: hit messages, a 2D camera, text
 * resources, textures, sprites, particle systems, two render targets, a refraction post-process,
 * cloud and dust layers, music, weapon lists and fonts. Most objects are set up in the same order:
 * construct, assign this screen as GameScreen, assign a Camera (myCamera, or null for overlays
 * laid out in viewport pixels), set texture and look, then Initialise. The regions are ordered so
 * that each texture loads before the sprite that takes it, and both render targets exist before
 * the post-process that receives them. The method ends by waiting on the Guide and a fixed pause,
 * and only then marks the screen Visible.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.Textures;
using AnarchyEngine.Core.Sprites;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.RenderTargets;
using AnarchyEngine.Core.PostProcess;
using AnarchyEngine.Core.Particles;
using AnarchyEngine.Core._2D;
using AnarchyEngine.Core.Camera;

namespace Nebulon.GameScreens
{
    public partial class clsGameScreenPlay_Classic : clsGameScreen2D, iGameScreenPlay_Classic
    {
        protected override void LoadContent()
        {
            // The base screen's LoadContent runs first, before any object below is given this
            // screen as its GameScreen.
            base.LoadContent();
            #region HitMessages
            // Sixteen lines are appended in this order. Nothing here clears the list first, so
            // afterwards it holds sixteen more entries than it did on entry.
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
            #endregion

            // The camera starts at (400, 300), the same point first given to the ship, grid,
            // refraction sprite and first particle systems. The last region moves it to the ship's
            // final start position of (512, 512).
            myCamera = new clsCamera2D();
            myCamera.GameScreen = this;
            myCamera.Position = new Vector2(400f, 300f);
            // Initialise is called only after GameScreen and Position are set. The sprites and
            // particle systems below use the same set-then-Initialise order.
            myCamera.Initialise();

            #region Load Messages
            // Each call passes one bare name with no folder or extension. Eleven names are passed,
            // in this order.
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
            #endregion

            #region Load Textures
            // Every texture is made the same way: construct it, set GameScreen to this screen,
            // then call LoadContent with a content path. GameScreen is always set before
            // LoadContent. Most paths sit under Textures, but a few come from Core folders.
            txShip = new clsTexture2D();
            txShip.GameScreen = this;
            txShip.LoadContent("Textures\\ship");
            
            txShipGlow = new clsTexture2D();
            txShipGlow.GameScreen = this;
            txShipGlow.LoadContent("Textures\\ship_glow");

            txRefract = new clsTexture2D();
            txRefract.GameScreen = this;
            txRefract.LoadContent("Textures\\refracter");

            txGrid = new clsTexture2D();
            txGrid.GameScreen = this;
            txGrid.LoadContent("Textures\\grid");

            txWeapon_Shot = new clsTexture2D();
            txWeapon_Shot.GameScreen = this;
            txWeapon_Shot.LoadContent("Textures\\weapon_shot");

            txWeapon_ShotGlow = new clsTexture2D();
            txWeapon_ShotGlow.GameScreen = this;
            txWeapon_ShotGlow.LoadContent("Textures\\weapon_shot_glow");

            txLaser = new clsTexture2D();
            txLaser.GameScreen = this;
            txLaser.LoadContent("Textures\\weapon_laser");

            txLaserGlow = new clsTexture2D();
            txLaserGlow.GameScreen = this;
            txLaserGlow.LoadContent("Textures\\weapon_laser_glow");

            txReticule = new clsTexture2D();
            txReticule.GameScreen = this;
            txReticule.LoadContent("Textures\\reticule");

            // The reticule sprite is built here, among the textures, right after txReticule loads,
            // because it needs that texture. Camera is null rather than myCamera, and the sprite
            // uses scale 0.5 and alpha 0.25.
            spReticule = new clsSpriteStatic();
            spReticule.GameScreen = this;
            spReticule.Camera = null;
            spReticule.Texture = txReticule;
            spReticule.Scale = 0.5f;
            spReticule.Color = new Color(1f, 1f, 1f, 0.25f);
            spReticule.Initialise();

            // The NME textures come in seven letter pairs, A to G. Each pair is a base texture and
            // a _glow texture, and every pair later gets two sprites with matching scales and
            // colours.
            txNME_A = new clsTexture2D();
            txNME_A.GameScreen = this;
            txNME_A.LoadContent("Textures\\nmeA");

            txNME_AGlow = new clsTexture2D();
            txNME_AGlow.GameScreen = this;
            txNME_AGlow.LoadContent("Textures\\nmeA_glow");

            txNME_B = new clsTexture2D();
            txNME_B.GameScreen = this;
            txNME_B.LoadContent("Textures\\nmeB");

            txNME_BGlow = new clsTexture2D();
            txNME_BGlow.GameScreen = this;
            txNME_BGlow.LoadContent("Textures\\nmeB_glow");

            txNME_C = new clsTexture2D();
            txNME_C.GameScreen = this;
            txNME_C.LoadContent("Textures\\nmeC");

            txNME_CGlow = new clsTexture2D();
            txNME_CGlow.GameScreen = this;
            txNME_CGlow.LoadContent("Textures\\nmeC_glow");

            txNME_D = new clsTexture2D();
            txNME_D.GameScreen = this;
            txNME_D.LoadContent("Textures\\nmeD");

            txNME_DGlow = new clsTexture2D();
            txNME_DGlow.GameScreen = this;
            txNME_DGlow.LoadContent("Textures\\nmeD_glow");

            txNME_E = new clsTexture2D();
            txNME_E.GameScreen = this;
            txNME_E.LoadContent("Textures\\nmeE");

            txNME_EGlow = new clsTexture2D();
            txNME_EGlow.GameScreen = this;
            txNME_EGlow.LoadContent("Textures\\nmeE_glow");

            txNME_F = new clsTexture2D();
            txNME_F.GameScreen = this;
            txNME_F.LoadContent("Textures\\nmeF");

            txNME_FGlow = new clsTexture2D();
            txNME_FGlow.GameScreen = this;
            txNME_FGlow.LoadContent("Textures\\nmeF_glow");

            txNME_G = new clsTexture2D();
            txNME_G.GameScreen = this;
            txNME_G.LoadContent("Textures\\nmeG");

            txNME_GGlow = new clsTexture2D();
            txNME_GGlow.GameScreen = this;
            txNME_GGlow.LoadContent("Textures\\nmeG_glow");

            txPKUP = new clsTexture2D();
            txPKUP.GameScreen = this;
            // txPKUP loads a Core particle texture rather than one from the game's own Textures
            // folder.
            txPKUP.LoadContent(@"Core\Textures\Particles\spawn");

            txPowerBar = new clsTexture2D();
            txPowerBar.GameScreen = this;
            txPowerBar.LoadContent(@"Textures\powerbar");

            txPowerBarGlow = new clsTexture2D();
            txPowerBarGlow.GameScreen = this;
            txPowerBarGlow.LoadContent(@"Textures\powerbar_glow");

            txNRG = new clsTexture2D();
            txNRG.GameScreen = this;
            txNRG.LoadContent(@"Textures\nrg_bar");

            txNRG_Glow = new clsTexture2D();
            txNRG_Glow.GameScreen = this;
            txNRG_Glow.LoadContent(@"Textures\nrg_bar_glow");

            txGetReady = new clsTexture2D();
            txGetReady.GameScreen = this;
            txGetReady.LoadContent(@"Textures\getready");

            txGetReadyGlow = new clsTexture2D();
            txGetReadyGlow.GameScreen = this;
            txGetReadyGlow.LoadContent(@"Textures\getready_glow");

            txGameOver = new clsTexture2D();
            txGameOver.GameScreen = this;
            txGameOver.LoadContent(@"Textures\GameOver");

            txGameOverGlow = new clsTexture2D();
            txGameOverGlow.GameScreen = this;
            txGameOverGlow.LoadContent(@"Textures\GameOver_glow");

            txButtonX = new clsTexture2D();
            txButtonX.GameScreen = this;
            // Both button faces come from the Core XNAButtons small set, and each later gets a
            // half-scale sprite.
            txButtonX.LoadContent(@"Core\Textures\XNAButtons\Small\small_face_x");

            txButtonY = new clsTexture2D();
            txButtonY.GameScreen = this;
            txButtonY.LoadContent(@"Core\Textures\XNAButtons\Small\small_face_y");

            txMissile = new clsTexture2D();
            txMissile.GameScreen = this;
            txMissile.LoadContent("Textures\\weapon_missile");

            txMissileGlow = new clsTexture2D();
            txMissileGlow.GameScreen = this;
            txMissileGlow.LoadContent("Textures\\weapon_missile_glow");

            txVortexA = new clsTexture2D();
            txVortexA.GameScreen = this;
            txVortexA.LoadContent("Core\\Textures\\Effects\\vortex_a");

            txVortexB = new clsTexture2D();
            txVortexB.GameScreen = this;
            txVortexB.LoadContent("Core\\Textures\\Effects\\vortex_b");
            
            // The four shield textures are turned into sprites straight after loading, while still
            // inside the texture region.
            txShield1 = new clsTexture2D();
            txShield1.GameScreen = this;
            txShield1.LoadContent("Textures\\shield_1");

            txShield2 = new clsTexture2D();
            txShield2.GameScreen = this;
            txShield2.LoadContent("Textures\\shield_2");

            txShield3 = new clsTexture2D();
            txShield3.GameScreen = this;
            txShield3.LoadContent("Textures\\shield_3");

            txShield4 = new clsTexture2D();
            txShield4.GameScreen = this;
            txShield4.LoadContent("Textures\\shield_4");

            // Each shield sprite has alpha 0.1 and scale 1. None of them sets a Camera, so each
            // keeps the default that clsSpriteStatic gives.
            spShield1 = new clsSpriteStatic();
            spShield1.GameScreen = this;
            spShield1.Texture = txShield1;
            spShield1.Color = new Color(1f, 1f, 1f, 0.1f);
            spShield1.Scale = 1f;
            spShield1.Initialise();

            spShield2 = new clsSpriteStatic();
            spShield2.GameScreen = this;
            spShield2.Texture = txShield2;
            spShield2.Color = new Color(1f, 1f, 1f, 0.1f);
            spShield2.Scale = 1f;
            spShield2.Initialise();

            spShield3 = new clsSpriteStatic();
            spShield3.GameScreen = this;
            spShield3.Texture = txShield3;
            spShield3.Color = new Color(1f, 1f, 1f, 0.1f);
            spShield3.Scale = 1f;
            spShield3.Initialise();

            spShield4 = new clsSpriteStatic();
            spShield4.GameScreen = this;
            spShield4.Texture = txShield4;
            spShield4.Color = new Color(1f, 1f, 1f, 0.1f);
            spShield4.Scale = 1f;
            spShield4.Initialise();

            // All four shields share one position: half the viewport width across and 64 pixels
            // below the top of the title-safe area. For example, a 1280-wide viewport whose
            // title-safe top is 36 gives (640, 100). Position is assigned here after Initialise,
            // whereas the ship sprites set it before.
            spShield1.Position = new Vector2((float)objGame.GraphicsDevice.Viewport.Width * 0.5f,
                                            (float)objGame.GraphicsDevice.Viewport.TitleSafeArea.Top + 64);
            spShield2.Position = new Vector2((float)objGame.GraphicsDevice.Viewport.Width * 0.5f,
                                            (float)objGame.GraphicsDevice.Viewport.TitleSafeArea.Top + 64);
            spShield3.Position = new Vector2((float)objGame.GraphicsDevice.Viewport.Width * 0.5f,
                                            (float)objGame.GraphicsDevice.Viewport.TitleSafeArea.Top + 64);
            spShield4.Position = new Vector2((float)objGame.GraphicsDevice.Viewport.Width * 0.5f,
                                            (float)objGame.GraphicsDevice.Viewport.TitleSafeArea.Top + 64);
            #endregion

            #region Load Sprites
            // spShip starts at (400, 300) and is moved to (512, 512) in the last region, where the
            // camera is then set to match it.
            spShip = new clsSpriteStatic();
            spShip.GameScreen = this;
            spShip.Camera = myCamera;
            spShip.Texture = txShip;
            spShip.Position = new Vector2(400f, 300f);
            spShip.Scale = 1.5f;
            // The ship and its glow share scale 1.5 and the same start point, and the ship uses
            // alpha 0.5 against 1 for the glow. Only spShip is moved later, so the glow keeps
            // (400, 300) from this method.
            spShip.Color = new Color(1f, 1f, 1f, 0.5f);
            spShip.Initialise();

            spShipGlow = new clsSpriteStatic();
            spShipGlow.GameScreen = this;
            spShipGlow.Camera = myCamera;
            spShipGlow.Texture = txShipGlow;
            spShipGlow.Position = new Vector2(400f, 300f);
            spShipGlow.Scale = 1.5f;
            spShipGlow.Color = new Color(1f, 1f, 1f, 1f);
            spShipGlow.Initialise();

            // spRefract sets no Camera, unlike the ship and grid, and uses the texture loaded from
            // refracter at scale 1 and full alpha.
            spRefract = new clsSpriteStatic();
            spRefract.GameScreen = this;
            spRefract.Texture = txRefract;
            spRefract.Position = new Vector2(400f, 300f);
            spRefract.Scale = 1f;
            spRefract.Color = new Color(1f, 1f, 1f, 1f);
            spRefract.Initialise();

            spGrid = new clsSpriteStatic();
            spGrid.Camera = myCamera;
            spGrid.GameScreen = this;
            spGrid.Texture = txGrid;
            spGrid.Position = new Vector2(400f, 300f);
            spGrid.Scale = 1f;
            // The grid follows myCamera and is drawn at alpha 0.05.
            spGrid.Color = new Color(1f, 1f, 1f, 0.05f);
            spGrid.Initialise();

            // Each weapon has a base sprite at alpha 0.25 paired with a glow sprite at alpha 0.5.
            // The shot and missile glows are tinted (1, 1, 0) and the laser glow (0, 0, 1). None
            // of these weapon sprites gets a Position here.
            spWeapon_Shot = new clsSpriteStatic();
            spWeapon_Shot.Camera = myCamera;
            spWeapon_Shot.GameScreen = this;
            spWeapon_Shot.Texture = txWeapon_Shot;
            spWeapon_Shot.Scale = 0.5f;
            spWeapon_Shot.Color = new Color(1f, 1f, 1f, 0.25f);
            spWeapon_Shot.Initialise();

            spWeapon_ShotGlow = new clsSpriteStatic();
            spWeapon_ShotGlow.Camera = myCamera;
            spWeapon_ShotGlow.GameScreen = this;
            spWeapon_ShotGlow.Texture = txWeapon_ShotGlow;
            spWeapon_ShotGlow.Scale = 1f;
            spWeapon_ShotGlow.Color = new Color(1f, 1f, 0f, 0.5f);
            spWeapon_ShotGlow.Initialise();

            // The laser and its glow both use scale 1, while the shot and missile base sprites use
            // 0.5 under a glow at scale 1.
            spLaser = new clsSpriteStatic();
            spLaser.Camera = myCamera;
            spLaser.GameScreen = this;
            spLaser.Texture = txLaser;
            spLaser.Scale = 1f;
            spLaser.Color = new Color(1f, 1f, 1f, 0.25f);
            spLaser.Initialise();

            spLaserGlow = new clsSpriteStatic();
            spLaserGlow.Camera = myCamera;
            spLaserGlow.GameScreen = this;
            spLaserGlow.Texture = txLaserGlow;
            spLaserGlow.Scale = 1f;
            spLaserGlow.Color = new Color(0f, 0f, 1f, 0.5f);
            spLaserGlow.Initialise()
;
            spMissile = new clsSpriteStatic();
            spMissile.Camera = myCamera;
            spMissile.GameScreen = this;
            spMissile.Texture = txMissile;
            spMissile.Scale = 0.5f;
            spMissile.Color = new Color(1f, 1f, 1f, 0.25f);
            spMissile.Initialise();

            spMissileGlow = new clsSpriteStatic();
            spMissileGlow.Camera = myCamera;
            spMissileGlow.GameScreen = this;
            spMissileGlow.Texture = txMissileGlow;
            spMissileGlow.Scale = 1f;
            spMissileGlow.Color = new Color(1f, 1f, 0f, 0.5f);
            spMissileGlow.Initialise();

            // Every NME base sprite uses scale 0.75 with colour (1, 1, 0) at alpha 0.5. Every glow
            // uses scale 0.85 with the same colour at alpha 0.25, so a glow is about 13% larger
            // than its base: 0.85 / 0.75 ≈ 1.13. None of them gets a Position here.
            spNME_A = new clsSpriteStatic();
            spNME_A.Camera = myCamera;
            spNME_A.GameScreen = this;
            spNME_A.Texture = txNME_A;
            spNME_A.Scale = 0.75f;
            spNME_A.Color = new Color(1f, 1f, 0f, 0.5f);
            spNME_A.Initialise();

            spNME_AGlow = new clsSpriteStatic();
            spNME_AGlow.Camera = myCamera;
            spNME_AGlow.GameScreen = this;
            spNME_AGlow.Texture = txNME_AGlow;
            spNME_AGlow.Scale = 0.85f;
            spNME_AGlow.Color = new Color(1f, 1f, 0f, 0.25f);
            spNME_AGlow.Initialise();

            spNME_B = new clsSpriteStatic();
            spNME_B.Camera = myCamera;
            spNME_B.GameScreen = this;
            spNME_B.Texture = txNME_B;
            spNME_B.Scale = 0.75f;
            spNME_B.Color = new Color(1f, 1f, 0f, 0.5f);
            spNME_B.Initialise();

            spNME_BGlow = new clsSpriteStatic();
            spNME_BGlow.Camera = myCamera;
            spNME_BGlow.GameScreen = this;
            spNME_BGlow.Texture = txNME_BGlow;
            spNME_BGlow.Scale = 0.85f;
            spNME_BGlow.Color = new Color(1f, 1f, 0f, 0.25f);
            spNME_BGlow.Initialise();

            spNME_C = new clsSpriteStatic();
            spNME_C.Camera = myCamera;
            spNME_C.GameScreen = this;
            spNME_C.Texture = txNME_C;
            spNME_C.Scale = 0.75f;
            spNME_C.Color = new Color(1f, 1f, 0f, 0.5f);
            spNME_C.Initialise();

            spNME_CGlow = new clsSpriteStatic();
            spNME_CGlow.Camera = myCamera;
            spNME_CGlow.GameScreen = this;
            spNME_CGlow.Texture = txNME_CGlow;
            spNME_CGlow.Scale = 0.85f;
            spNME_CGlow.Color = new Color(1f, 1f, 0f, 0.25f);
            spNME_CGlow.Initialise();

            spNME_D = new clsSpriteStatic();
            spNME_D.Camera = myCamera;
            spNME_D.GameScreen = this;
            spNME_D.Texture = txNME_D;
            spNME_D.Scale = 0.75f;
            spNME_D.Color = new Color(1f, 1f, 0f, 0.5f);
            spNME_D.Initialise();

            spNME_DGlow = new clsSpriteStatic();
            spNME_DGlow.Camera = myCamera;
            spNME_DGlow.GameScreen = this;
            spNME_DGlow.Texture = txNME_DGlow;
            spNME_DGlow.Scale = 0.85f;
            spNME_DGlow.Color = new Color(1f, 1f, 0f, 0.25f);
            spNME_DGlow.Initialise();

            spNME_E = new clsSpriteStatic();
            spNME_E.Camera = myCamera;
            spNME_E.GameScreen = this;
            spNME_E.Texture = txNME_E;
            spNME_E.Scale = 0.75f;
            spNME_E.Color = new Color(1f, 1f, 0f, 0.5f);
            spNME_E.Initialise();

            spNME_EGlow = new clsSpriteStatic();
            spNME_EGlow.Camera = myCamera;
            spNME_EGlow.GameScreen = this;
            spNME_EGlow.Texture = txNME_EGlow;
            spNME_EGlow.Scale = 0.85f;
            spNME_EGlow.Color = new Color(1f, 1f, 0f, 0.25f);
            spNME_EGlow.Initialise();

            spNME_F = new clsSpriteStatic();
            spNME_F.Camera = myCamera;
            spNME_F.GameScreen = this;
            spNME_F.Texture = txNME_F;
            spNME_F.Scale = 0.75f;
            spNME_F.Color = new Color(1f, 1f, 0f, 0.5f);
            spNME_F.Initialise();

            spNME_FGlow = new clsSpriteStatic();
            spNME_FGlow.Camera = myCamera;
            spNME_FGlow.GameScreen = this;
            spNME_FGlow.Texture = txNME_FGlow;
            spNME_FGlow.Scale = 0.85f;
            spNME_FGlow.Color = new Color(1f, 1f, 0f, 0.25f);
            spNME_FGlow.Initialise();

            spNME_G = new clsSpriteStatic();
            spNME_G.Camera = myCamera;
            spNME_G.GameScreen = this;
            spNME_G.Texture = txNME_G;
            spNME_G.Scale = 0.75f;
            spNME_G.Color = new Color(1f, 1f, 0f, 0.5f);
            spNME_G.Initialise();

            spNME_GGlow = new clsSpriteStatic();
            spNME_GGlow.Camera = myCamera;
            spNME_GGlow.GameScreen = this;
            spNME_GGlow.Texture = txNME_GGlow;
            spNME_GGlow.Scale = 0.85f;
            spNME_GGlow.Color = new Color(1f, 1f, 0f, 0.25f);
            spNME_GGlow.Initialise();

            // spPKUP follows myCamera and draws the Core spawn texture at scale 0.25, with colour
            // (1, 1, 0) at alpha 0.75.
            spPKUP = new clsSpriteStatic();
            spPKUP.Camera = myCamera;
            spPKUP.GameScreen = this;
            spPKUP.Texture = txPKUP;
            spPKUP.Scale = 0.25f;
            spPKUP.Color = new Color(1f, 1f, 0f, 0.75f);
            spPKUP.Initialise();

            // From here to spButtonY every sprite sets Camera to null, unlike the sprites above
            // that take myCamera.
            spGetReady = new clsSpriteStatic();
            spGetReady.Camera = null;
            spGetReady.GameScreen = this;
            spGetReady.Texture = txGetReady;
            spGetReady.Scale = 1.0f;
            spGetReady.Color = new Color(1f, 1f, 1f, 1f);
            spGetReady.Initialise();
            // X and Y are set after Initialise from the viewport size. Width / 2 is integer
            // division done before the cast, so an odd width such as 1279 gives 639, not 639.5. A
            // 1280 by 720 viewport places the sprite at (640, 360).
            spGetReady.X = (float)(objGame.GraphicsDevice.Viewport.Width / 2);
            spGetReady.Y = (float)(objGame.GraphicsDevice.Viewport.Height / 2);

            // The glow copies its base exactly: same scale, full alpha and the same centred X and
            // Y, computed the same way.
            spGetReadyGlow = new clsSpriteStatic();
            spGetReadyGlow.Camera = null;
            spGetReadyGlow.GameScreen = this;
            spGetReadyGlow.Texture = txGetReadyGlow;
            spGetReadyGlow.Scale = 1.0f;
            spGetReadyGlow.Color = new Color(1f, 1f, 1f, 1.0f);
            spGetReadyGlow.Initialise();
            spGetReadyGlow.X = (float)(objGame.GraphicsDevice.Viewport.Width / 2);
            spGetReadyGlow.Y = (float)(objGame.GraphicsDevice.Viewport.Height / 2);

            // The game-over pair repeats the get-ready layout: scale 1, full alpha and the
            // viewport centre found by integer division.
            spGameOver = new clsSpriteStatic();
            spGameOver.Camera = null;
            spGameOver.GameScreen = this;
            spGameOver.Texture = txGameOver;
            spGameOver.Scale = 1.0f;
            spGameOver.Color = new Color(1f, 1f, 1f, 1f);
            spGameOver.Initialise();
            spGameOver.X = (float)(objGame.GraphicsDevice.Viewport.Width / 2);
            spGameOver.Y = (float)(objGame.GraphicsDevice.Viewport.Height / 2);

            spGameOverGlow = new clsSpriteStatic();
            spGameOverGlow.Camera = null;
            spGameOverGlow.GameScreen = this;
            spGameOverGlow.Texture = txGameOverGlow;
            spGameOverGlow.Scale = 1.0f;
            spGameOverGlow.Color = new Color(1f, 1f, 1f, 1.0f);
            spGameOverGlow.Initialise();
            spGameOverGlow.X = (float)(objGame.GraphicsDevice.Viewport.Width / 2);
            spGameOverGlow.Y = (float)(objGame.GraphicsDevice.Viewport.Height / 2);

            // The power bar sprites get no Position here. spPowerBar uses alpha 0.25 while its
            // glow is fully opaque.
            spPowerBar = new clsSpriteStatic();
            spPowerBar.Camera = null;
            spPowerBar.GameScreen = this;
            spPowerBar.Texture = txPowerBar;
            spPowerBar.Scale = 1f;
            spPowerBar.Color = new Color(1f, 1f, 1f, 0.25f);
            spPowerBar.Initialise();

            spPowerBarGlow = new clsSpriteStatic();
            spPowerBarGlow.Camera = null;
            spPowerBarGlow.GameScreen = this;
            spPowerBarGlow.Texture = txPowerBarGlow;
            spPowerBarGlow.Scale = 1f;
            spPowerBarGlow.Color = new Color(1f, 1f, 1f, 1f);
            spPowerBarGlow.Initialise();

            // The NRG pair sets neither Color nor Position, so both keep the defaults that
            // clsSpriteStatic gives, at scale 1.
            spNRG = new clsSpriteStatic();
            spNRG.Camera = null;
            spNRG.GameScreen = this;
            spNRG.Texture = txNRG;
            spNRG.Scale = 1f;
            spNRG.Initialise();

            spNRG_Glow = new clsSpriteStatic();
            spNRG_Glow.Camera = null;
            spNRG_Glow.GameScreen = this;
            spNRG_Glow.Texture = txNRG_Glow;
            spNRG_Glow.Scale = 1f;
            spNRG_Glow.Initialise();

            // Both button sprites are drawn at scale 0.5 and, like the NRG pair, set no Color or
            // Position.
            spButtonX = new clsSpriteStatic();
            spButtonX.Camera = null;
            spButtonX.GameScreen = this;
            spButtonX.Texture = txButtonX;
            spButtonX.Scale = 0.5f;
            spButtonX.Initialise();

            spButtonY = new clsSpriteStatic();
            spButtonY.Camera = null;
            spButtonY.GameScreen = this;
            spButtonY.Texture = txButtonY;
            spButtonY.Scale = 0.5f;
            spButtonY.Initialise();

            // Both vortex sprites follow myCamera. spVortexA has Scale 2.0, twice the 1.0 of
            // spVortexB.
            spVortexA = new clsSpriteStatic();
            spVortexA.Camera = myCamera;
            spVortexA.GameScreen = this;
            spVortexA.Texture = txVortexA;
            spVortexA.Scale = 2.0f;
            spVortexA.Initialise();

            spVortexB = new clsSpriteStatic();
            spVortexB.Camera = myCamera;
            spVortexB.GameScreen = this;
            spVortexB.Texture = txVortexB;
            spVortexB.Scale = 1.0f;
            spVortexB.Initialise();

            #endregion

            #region Load Particle Systems
            // Each particle system takes GameScreen and Camera before Initialise. Only the first
            // three, F, FS and R, get a Position, assigned after Initialise, at the same (400,
            // 300) the camera started from.
            myPS_F = new clsParticleSystem2D_Firework();
            myPS_F.GameScreen = this;
            myPS_F.Camera = myCamera;
            myPS_F.Initialise();
            myPS_F.Position = new Vector2(400f, 300f);

            myPS_FS = new clsParticleSystem2D_FireworkSmoke();
            myPS_FS.GameScreen = this;
            myPS_FS.Camera = myCamera;
            myPS_FS.Initialise();
            myPS_FS.Position = new Vector2(400f, 300f);

            myPS_R = new clsParticleSystem2D_Ripple();
            myPS_R.GameScreen = this;
            myPS_R.Camera = myCamera;
            myPS_R.Initialise();
            myPS_R.Position = new Vector2(400f, 300f);

            // From this system on, none is given a Position in this method.
            myPS_SPWN = new clsParticleSystem2D_Spawn();
            myPS_SPWN.GameScreen = this;
            myPS_SPWN.Camera = myCamera;
            myPS_SPWN.Initialise();

            myPS_WD = new clsParticleSystem2D_WeaponDebris();
            myPS_WD.GameScreen = this;
            myPS_WD.Camera = myCamera;
            myPS_WD.Initialise();

            myPS_BLASTER = new clsParticleSystem2D_Blaster();
            myPS_BLASTER.GameScreen = this;
            myPS_BLASTER.Camera = myCamera;
            myPS_BLASTER.Initialise();

            myPS_SPREAD = new clsParticleSystem2D_Spread();
            myPS_SPREAD.GameScreen = this;
            myPS_SPREAD.Camera = myCamera;
            myPS_SPREAD.Initialise();

            myPS_LASER = new clsParticleSystem2D_Laser();
            myPS_LASER.GameScreen = this;
            myPS_LASER.Camera = myCamera;
            myPS_LASER.Initialise();

            myPS_MISSILE = new clsParticleSystem2D_Missile();
            myPS_MISSILE.GameScreen = this;
            myPS_MISSILE.Camera = myCamera;
            myPS_MISSILE.Initialise();

            myPS_TRAIL = new clsParticleSystem2D_Trail();
            myPS_TRAIL.GameScreen = this;
            myPS_TRAIL.Camera = myCamera;
            myPS_TRAIL.Initialise();
            #endregion

            #region Load Render Targets
            // Both render targets are created here because the post-process region, which comes
            // next, assigns them to myPP_Refract. Neither sets a Camera.
            myRT_Refract = new clsRenderTarget();
            myRT_Refract.GameScreen = this;
            myRT_Refract.Initialise();

            myRT_Background = new clsRenderTarget();
            myRT_Background.GameScreen = this;
            myRT_Background.Initialise();
            #endregion

            #region Load PostProcess
            // LoadContent is called with null and Initialise follows it. Only after both calls are
            // the inputs wired: myRT_Background as InPut and myRT_Refract as Refraction.
            myPP_Refract = new clsPostProcess_Refract();
            myPP_Refract.GameScreen = this;
            myPP_Refract.LoadContent(null);
            myPP_Refract.Initialise();
            myPP_Refract.InPut = myRT_Background;
            myPP_Refract.Refraction = myRT_Refract;
            #endregion

            #region Load 2D
            // The cloud and dust layers follow myCamera and are set up in the same GameScreen,
            // Camera, Initialise order as the particle systems.
            myClouds = new clsSpaceClouds();
            myClouds.GameScreen = this;
            myClouds.Camera = myCamera;
            myClouds.Initialise();

            myDust = new clsSpaceDust();
            myDust.GameScreen = this;
            myDust.Camera = myCamera;
            myDust.Initialise();
            #endregion

            #region Load Specific
            // The ship moves from (400, 300) to (512, 512), and the camera copies that position so
            // both start on the same point. Vector2 is a struct, so the camera receives a copy,
            // not a link to the ship's position.
            spShip.Position = new Vector2(512f, 512f);
            myCamera.Position = spShip.Position;

            // The song path is Audio\Music\G followed by the integer returned by RandomInteger(1,
            // 4), for example Audio\Music\G2. Playback starts as soon as the song loads, before
            // the weapons and fonts are set up and before the waits below.
            sng_Music = objGame.Content.Load<Song>("Audio\\Music\\G" + AnarchyEngine.Core.Helpers.Random.RandomInteger(1, 4));
            MediaPlayer.Play(sng_Music);

            // Three primary weapons are added in the order Shot, Spread, Laser. Only Shot passes 1
            // as its first argument; the others pass 0. Laser's second argument is 0.2, against 2
            // for the other two.
            primaryWeapons.Add(new stWeapon(1, 2f, enProjectileType.Shot));
            primaryWeapons.Add(new stWeapon(0, 2f, enProjectileType.Spread));
            primaryWeapons.Add(new stWeapon(0, 0.2f, enProjectileType.Laser));

            // One support weapon, Missile, is added with 0 as its first argument and 8 as its
            // second.
            supportWeapons.Add(new stWeapon(0, 8f, enProjectileType.Missile));

            // Both fonts are loaded through the game's shared Content manager, the same one used
            // for the song.
            sfScoreFont = objGame.Content.Load<SpriteFont>("Fonts\\ScoreFont");
            sfRankFont = objGame.Content.Load<SpriteFont>("Fonts\\RankFont");

            // This loop blocks the thread running LoadContent, checking Guide.IsVisible every 500
            // ms until it turns false. If the Guide is not visible on arrival, the loop body never
            // runs.
            while (Guide.IsVisible)
            {
                System.Threading.Thread.Sleep(500);
            }

            // A fixed 3000 ms pause follows whether or not the loop waited, so this method always
            // spends at least three seconds sleeping.
            System.Threading.Thread.Sleep(3000);

            // The state becomes Visible only at the very end, after every asset, the music, the
            // weapon lists, the fonts and both waits are done.
            myState = enGameScreenState.Visible;
            #endregion
        }

    }
}
