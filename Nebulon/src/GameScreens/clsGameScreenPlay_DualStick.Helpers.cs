/*
 * Holds the dual-stick play screen's game state and a few helpers it calls. The lists store live
 * projectiles, enemies, score popups and pickups as structs, while the counters track lives, score
 * thresholds, bombs, weapon energy and shields. CheckHiScore sends the run's score to the
 * high-score component and saves a new top score. LoadTXT builds matching plain and glow sprites
 * for message text. The remaining helpers test grid bounds and weapon upgrade levels, and raise a
 * one-shot warning when weapon energy drops low.
 */
using System;
using System.Collections.Generic;

#region << AnarchyEngine Library >>
using AnarchyEngine.Core.Camera;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.Textures;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Sprites;
using AnarchyEngine.Core.Helpers;
#endregion AnarchyEngine Library

#region << XNA Framework >>
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion << XNA Framework >>

namespace Nebulon.GameScreens
{
    public partial class clsGameScreenPlay_DualStick : clsGameScreen2D, iGameScreenPlay_DualStick
    {
        Vector2 vel = Vector2.Zero;

        float deathTimeOut = 5.0f;

        float spawnDecrement = 0.01f;
        float spawnDecremOld = 0.01f;

        /// <summary>
        /// These lists hold structs, so changing an item means copying it out, editing the copy and
        /// writing it back by index; editing the copy alone leaves the list unchanged.
        /// </summary>
        List<stProjectile> myProjectiles = new List<stProjectile>();
        List<stEnemy> myEnemies = new List<stEnemy>();
        List<stScoreText> myScoreText = new List<stScoreText>();
        List<stPickup> myPickups = new List<stPickup>();

        int lives = 3;
        int multiplier = 1;

        int extraLifeScore = 10000;
        int extraBombScore = 2500;

        List<string> HitMessages = new List<string>();

        float immuneTimeOut = 1.0f;

        /// <summary>
        /// These four lists are parallel and filled only by LoadTXT, so the same index in each
        /// refers to one message's texture, glow texture, sprite and glow sprite.
        /// </summary>
        List<clsTexture2D> txText = new List<clsTexture2D>();
        List<clsSpriteStatic> spText = new List<clsSpriteStatic>();
        List<clsTexture2D> txTextGlow = new List<clsTexture2D>();
        List<clsSpriteStatic> spTextGlow = new List<clsSpriteStatic>();

        float bombCount = 1.0f;

        int currentWeaponSupport = 3;

        /// <summary>
        /// PrimaryMaxed reads indexes 0 to 2 and SecondaryMaxed reads index 0, so these lists must
        /// be filled before either is called.
        /// </summary>
        List<stWeapon> primaryWeapons = new List<stWeapon>();
        List<stWeapon> supportWeapons = new List<stWeapon>();

        float weaponNRG = 100;
        int weaponNRGMAX = 50;
        float shieldPower = 4.0f;

        float RankAlpha = 0.25f;

        TimeSpan demoTime = TimeSpan.Zero;

        #region << Constructors >>
        public clsGameScreenPlay_DualStick(clsObjectBaseManager objectManager, string objectID) : base(objectManager, objectID) { }
        public clsGameScreenPlay_DualStick() { }
        #endregion << Constructors >>

        private void CheckHiScore()
        {
            // Every finished run is sent to the score table, tagged "D|" plus the combat rank,
            // whether or not it beats the record.
            objGame.myHighScoreComponent.SetNewScore(objGame.Controller.playerIndex, score, "D|" + combatRank.ToString());

            // The stored top score is replaced only when it is beaten and at least one gamer is
            // signed in, so a record set with nobody signed in is not saved here.
            if (score > HighScoreManager.CurrentHiScore.score && Gamer.SignedInGamers.Count > 0)
            {
                try
                {
                    HighScoreManager.CurrentHiScore.gamerTag = Gamer.SignedInGamers[objGame.Controller.playerIndex].Gamertag;
                }
                catch
                {
                    // If looking up the signed-in gamer by the controller's player index throws,
                    // the record is still saved under a placeholder tag.
                    HighScoreManager.CurrentHiScore.gamerTag = "Unknown Player";
                }

                HighScoreManager.CurrentHiScore.rank = combatRank.ToString();
                HighScoreManager.CurrentHiScore.score = score;

                HighScoreManager.SaveHighScore(objGame);
            }
        }

        /// <summary>
        /// Loads "Textures\txt_&lt;name&gt;" and its "_glow" partner and appends one entry to each
        /// of the four parallel lists, so messages must be loaded in the order their indexes are
        /// used.
        /// </summary>
        private void LoadTXT(string sAssetName)
        {
            txText.Add(new clsTexture2D());
            txText[txText.Count - 1].GameScreen = this;
            txText[txText.Count - 1].LoadContent("Textures\\txt_" + sAssetName);
            txTextGlow.Add(new clsTexture2D());
            txTextGlow[txTextGlow.Count - 1].GameScreen = this;
            txTextGlow[txTextGlow.Count - 1].LoadContent("Textures\\txt_" + sAssetName + "_glow");

            spText.Add(new clsSpriteStatic());
            spText[spText.Count - 1].GameScreen = this;
            spText[spText.Count - 1].Camera = null;
            spText[spText.Count - 1].Texture = txText[txText.Count - 1];
            // The texture is assigned before Initialise, and the position is set after it.
            spText[spText.Count - 1].Initialise();
            // Centred horizontally and 120 pixels above the bottom of the title-safe area; the
            // glow sprite gets the same spot so it lines up behind the text.
            spText[spText.Count - 1].Position = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2f, objGame.GraphicsDevice.Viewport.TitleSafeArea.Bottom - 120);

            spTextGlow.Add(new clsSpriteStatic());
            spTextGlow[spTextGlow.Count - 1].GameScreen = this;
            spTextGlow[spTextGlow.Count - 1].Camera = null;
            spTextGlow[spTextGlow.Count - 1].Texture = txTextGlow[txTextGlow.Count - 1];
            spTextGlow[spTextGlow.Count - 1].Initialise();
            spTextGlow[spTextGlow.Count - 1].Position = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2f, objGame.GraphicsDevice.Viewport.TitleSafeArea.Bottom - 120);
        }

        private bool insideGrid(Vector2 v)
        {
            // Bounds are inclusive on both axes: (960, 0) is inside, but (960.5, 0) is not.
            if (v.X >= 0 && v.Y >= 0 && v.X <= 960f && v.Y <= 960f)
                return true;
            return false;
        }

        private bool PrimaryMaxed()
        {
            // This is true only when all three primary weapons have power exactly 3.
            if (primaryWeapons[0].power == 3 && primaryWeapons[1].power == 3 && primaryWeapons[2].power == 3)
                return true;
            return false;
        }

        private bool SecondaryMaxed()
        {
            if (supportWeapons[0].power == 3)
                return true;
            return false;
        }

        /// <summary>
        /// This starts well above any threshold, so the first check can fire when energy already
        /// begins low.
        /// </summary>
        private float weaponNRG_OLD = 500;

        private void CheckWeaponNRG()
        {
            // weaponNRGMAX / 4 is integer division (50 / 4 = 12). The warning fires only on the
            // frame energy crosses from above 12 to below 12, for example from 13 to 11, and not
            // on every frame it stays low.
            if(weaponNRG < weaponNRGMAX / 4 && weaponNRG_OLD > weaponNRGMAX / 4)
            {
                objGame.PlaySound("weapon_upgrade");
                objGame.PlaySound("voice_energy_warn");

                messageTimeOut = 3;

                messageType = enMessageText.energy;
                messageType2 = enMessageText.critical;
            }

            // The old value is updated on every call, which makes the check edge-triggered.
            weaponNRG_OLD = weaponNRG;
        }
    }
}
