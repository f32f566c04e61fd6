using System;
using System.Collections.Generic;
using System.Threading;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;

using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.Sprites;
using AnarchyEngine.Core.Textures;
using AnarchyEngine.Core.ObjectModel;
#if XBOX
using Microsoft.Xna.Framework.Net;
#endif

namespace Nebulon.GameScreens
{
	/// <summary>
	/// This class is what the player sees when playing. It must include 
	/// enemy units, bullets, and anything else that the player can see.
	/// </summary>
	/// <remarks>
	/// IMPORTANT! This class is the most complex; proceed with caution. 
	/// The player must see objects, and be able to shoot them if they 
	/// are enemies. These objects must have correct scores when hit, and 
	/// an enemy unit's velocity must be initialised in its Update method. 
	/// This is, essentially, the vitality of the game itself. If it doesn't 
	/// behave, what's the point of game?
	/// </remarks>
	public partial class clsGameScreenPlay_Classic : clsGameScreen2D, iGameScreenPlay_Classic
	{
		#region << Variables >>

		/// <summary>
		/// Text textures.
		/// </summary>
		private List<clsTexture2D> txText = new List<clsTexture2D>();
		/// <summary>
		/// Text sprites.
		/// </summary>
		private List<clsSpriteStatic> spText = new List<clsSpriteStatic>();
		/// <summary>
		/// Glow textures for the text.
		/// </summary>
		private List<clsTexture2D> txTextGlow = new List<clsTexture2D>();
		/// <summary>
		/// Glow sprites for the text.
		/// </summary>
		private List<clsSpriteStatic> spTextGlow = new List<clsSpriteStatic>();

		/// <summary>
		/// Structure for projectile ships.
		/// </summary>
		private List<stProjectile> myProjectiles = new List<stProjectile>();
		/// <summary>
		/// Structure for enemy ships.
		/// </summary>
		private List<stEnemy> myEnemies = new List<stEnemy>();
		/// <summary>
		/// Structure for score texts.
		/// </summary>
		private List<stScoreText> myScoreText = new List<stScoreText>();
		/// <summary>
		/// Structure for pickups.
		/// </summary>
		private List<stPickup> myPickups = new List<stPickup>();

		/// <summary>
		/// Vector for velocity.
		/// </summary>
		private Vector2 vel = Vector2.Zero;
		/// <summary>
		/// Timer for the player's death.
		/// </summary>
		private float deathTimeOut = 5; 
		/// <summary>
		/// Value for enemy spawn decrements.
		/// </summary>
		private float spawnDecrement = 0.01f;
		/// <summary>
		/// Previous value for enemy spawn decrements.
		/// </summary>
		private float spawnDecremOld = 0.01f;

		/// <summary>
		/// The player's remaining number of lives.
		/// </summary>
		private int lives = 3;
		/// <summary>
		/// The player's current multiplier.
		/// </summary>
		private int multiplier = 1;
		/// <summary>
		/// The score threshold to award another life.
		/// </summary>
		private int extraLifeScore = 10000;
		/// <summary>
		/// The score threshold to award another special.
		/// </summary>
		private int extraBombScore = 2500;

		/// <summary>
		/// Randomised collection of hit messages.
		/// </summary>
		private List<string> HitMessages = new List<string>();

		/// <summary>
		/// Timer to to allow player to be hit at all.
		/// </summary>
		private float immuneTimeOut = 1f;
		/// <summary>
		/// Amount and duration of how long the player must wait in between using specials.
		/// </summary>
		private float bombCount = 1f;
		/// <summary>
		/// The player's currently selected special.
		/// </summary>
		private int currentWeaponSupport = 3;
		/// <summary>
		/// Collection of weapon structures for primary weapons.
		/// </summary>
		private List<stWeapon> primaryWeapons = new List<stWeapon>();
		/// <summary>
		/// Collection of weapon structures for support weapons.
		/// </summary>
		private List<stWeapon> supportWeapons = new List<stWeapon>();
		/// <summary>
		/// The current amount of NRG.
		/// </summary>
		private float weaponNRG = 100;
		/// <summary>
		/// The maximum ammount of NRG.
		/// </summary>
		private int weaponNRGMAX = 50;
		/// <summary>
		/// Shield strength.
		/// </summary>
		private float shieldPower = 4;

		/// <summary>
		/// Alpha value for Rank (HUD).
		/// </summary>
		private float RankAlpha = 0.25f;
		/// <summary>
		/// Used for demo mode.
		/// </summary>
		private TimeSpan demoTime = TimeSpan.Zero;

		/// <summary>
		/// Value for removing NRG with weapons.
		/// </summary>
		private float weaponNRG_OLD = 500f;

		#endregion

        #region << Constructors >>

        /// <summary>
        /// main constructor
        /// </summary>
        /// <param name="objectManager"></param>
        /// <param name="objectID"></param>
        public clsGameScreenPlay_Classic(clsObjectBaseManager objectManager, string objectID): base(objectManager, objectID)
        {
        }

        /// <summary>
        /// empty constructor
        /// </summary>
        public clsGameScreenPlay_Classic()
            : base()
        {
        }

        #endregion

        /// <summary>
        /// Check for high score
        /// </summary>
        private void CheckHiScore()
        {
            //high score
            objGame.myHighScoreComponent.SetNewScore
			(
				objGame.Controller.playerIndex,
				score,
                "C|" + combatRank.ToString()
			);

			if (score > HighScoreManager.CurrentHiScore.score && Gamer.SignedInGamers.Count > 0)
			{
				//update the high score data, and save it
                try
                {
                    HighScoreManager.CurrentHiScore.gamerTag = Gamer.SignedInGamers[objGame.Controller.playerIndex].Gamertag;
                }
				catch
                {
                    HighScoreManager.CurrentHiScore.gamerTag = "Unknown Player";
                }
                HighScoreManager.CurrentHiScore.rank = combatRank.ToString();
				HighScoreManager.CurrentHiScore.score = score;

				HighScoreManager.SaveHighScore(this.objGame);
			}
		}

        /// <summary>
        /// Sets up text sprites.
        /// </summary>
        /// <param name="sAssetName">The asset name for the text sprite.</param>
        private void LoadTXT(string sAssetName)
        {
            //initialise texture
            txText.Add(new clsTexture2D());
            txText[txText.Count - 1].GameScreen = this;
            txText[txText.Count - 1].LoadContent("Textures\\txt_" + sAssetName);

            txTextGlow.Add(new clsTexture2D());
            txTextGlow[txTextGlow.Count - 1].GameScreen = this;
            txTextGlow[txTextGlow.Count - 1].LoadContent("Textures\\txt_" + sAssetName + "_glow");

            //initialise sprites
            spText.Add(new clsSpriteStatic());
            spText[spText.Count - 1].GameScreen = this;
            spText[spText.Count - 1].Camera = null;
            spText[spText.Count - 1].Texture = txText[txText.Count - 1];
            spText[spText.Count - 1].Initialise();
            spText[spText.Count - 1].Position = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2f, 
                objGame.GraphicsDevice.Viewport.TitleSafeArea.Bottom - 120);

            spTextGlow.Add(new clsSpriteStatic());
            spTextGlow[spTextGlow.Count - 1].GameScreen = this;
            spTextGlow[spTextGlow.Count - 1].Camera = null;
            spTextGlow[spTextGlow.Count - 1].Texture = txTextGlow[txTextGlow.Count - 1];
            spTextGlow[spTextGlow.Count - 1].Initialise();
            spTextGlow[spTextGlow.Count - 1].Position = new Vector2(objGame.GraphicsDevice.Viewport.Width / 2f, 
                objGame.GraphicsDevice.Viewport.TitleSafeArea.Bottom - 120);
        }

        /// <summary>
        /// Check position vectors to see if player is inside, or outside safe play area.
        /// </summary>
        /// <param name="v">The sprite's Vector2 position to check.</param>
        /// <returns>A boolean to confirm whether player is inside, or outside the play area.</returns>
		private bool insideGrid(Vector2 v)
        {
			//grid - is the ship on the screen?
			if
			(
				v.X >= 0 && v.Y >= 0 &&
				v.X <= 960 && v.Y <= 960
			)
			{
				return true;
			}
			return false;
		}

        /// <summary>
        /// Has the primary weapon been fully powered up?
        /// </summary>
        /// <returns>A boolean to confirm whether the primary weapon is at maximum power (3).</returns>
		private bool PrimaryMaxed()
        {
			if(
				primaryWeapons[0].power == 3 &&
				primaryWeapons[1].power == 3 &&
				primaryWeapons[2].power == 3
			)
			{
				return true;
			}
			return false;
		}

        /// <summary>
        /// Has the secondary weapon been fully powered up?
        /// </summary>
        /// <returns>A boolean to confirm whether the secondary weapon is at maximum power (3).</returns>
		private bool SecondaryMaxed()
        {
			if(supportWeapons[0].power == 3)
			{
				return true;
			}
			return false;
		}

        /// <summary>
        /// Used to update message to tell player they are low on NRG.
        /// </summary>
		private void CheckWeaponNRG()
        {
            if (weaponNRG < (weaponNRGMAX / 4) && weaponNRG_OLD > (weaponNRGMAX / 4))
            {
                //ok for Gamer Convention Demo
                objGame.PlaySound("voice_energy_warn");
                messageTimeOut = 3;
                messageType = enMessageText.energy;
                messageType2 = enMessageText.critical;
            }
            weaponNRG_OLD = weaponNRG;
        }
    }
}
