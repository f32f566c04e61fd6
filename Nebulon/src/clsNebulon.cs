using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

using AnarchyEngine.Core.Game;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.ObjectModel;

namespace Nebulon
{
    /// <summary>
    /// The game itself, includes enumerations for control schemes.
    /// </summary>
    public class clsNebulon : clsGameBase
    {
        /// <summary>
        /// Store and set control scheme.
        /// </summary>
        public enControlScheme ControlScheme { get; set; }

        /// <summary>
        /// Defines control schemes.
        /// </summary>
        public enum enControlScheme
        {
            /// <summary>
            /// Used to define a trigger-based control scheme.
            /// </summary>
            Trigger,
            /// <summary>
            /// User to define a dual-stick control scheme.
            /// </summary>
            DualStick,
        }
        /// <summary>
        /// The game.
        /// </summary>
        public clsNebulon()
            : base()
        {
        }

        protected override void LoadContent()
        {
            // Base content loads first; only then is the START screen requested as the first
            // screen the player sees.
            base.LoadContent();

            //load first screen
            base.LoadScreen("START", typeof(GameScreens.clsGameScreenStart));
        }

        protected override void Update(GameTime gameTime)
        {
            //base update
            base.Update(gameTime);

            //toggle fullscreen
            if (myController.IsNewKeyPress(Microsoft.Xna.Framework.Input.Keys.F10))
            {
                // F10 is checked here in the game rather than in a screen, so fullscreen can be
                // toggled from every screen.
                myGraphics.ToggleFullScreen();
            }
        }

        protected override void Draw(GameTime gameTime)
        {
            // No game-level drawing; everything shown is left to the base class.
            base.Draw(gameTime);
        }
    }
}
