/*
 * A 2D screen that blocks for one second while loading and then sets its own state to Close. Each
 * update vibrates player one's gamepad from the thumbstick Y axes, and each draw clears its render
 * target to black.
 */
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Nebulon
{
    public class clsGameScreenMassage:clsGameScreen2D
    {
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // The left motor follows the left stick's Y and the right motor follows the right
            // stick's Y, both read from the controller's new state.
            GamePad.SetVibration(PlayerIndex.One, objGame.Controller.newGamePadState.ThumbSticks.Left.Y, objGame.Controller.newGamePadState.ThumbSticks.Right.Y);
        }
        public override void Draw(GameTime gameTime)
        {
            myRenderTarget.Begin();
            objGame.GraphicsDevice.Clear(ClearOptions.DepthBuffer | ClearOptions.Target, Color.Black, 1, 0);
            myRenderTarget.End();
        }
        protected override void LoadContent()
        {
            base.LoadContent();
            // Blocks the calling thread for 1000 ms before the screen marks itself closed.
            System.Threading.Thread.Sleep(1000);
            this.myState = enGameScreenState.Close;
        }
        public clsGameScreenMassage(clsObjectBaseManager objectManager, string objectID)
            : base(objectManager, objectID)
        {
        }
        public clsGameScreenMassage()
        {
        }
    }
}
