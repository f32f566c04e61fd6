/*
 * Projects a 3D world point to 2D viewport pixel coordinates through the camera's view and
 * projection matrices, then applies a perspective divide and maps the result onto the viewport.
 */
using System;
using Microsoft.Xna.Framework;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.Camera;

namespace AnarchyEngine.Core.Helpers
{
    public static class ScreenSpace
    {
        public static Vector2 Get2DFrom3D(Vector3 point, clsCamera3D objCam, clsGameScreenBase objGameScreen)
        {
            var clipPosition = Vector4.Transform(point, objCam.View * objCam.Projection);
            // A zero W is replaced with a tiny value so the divide below yields very large
            // coordinates instead of dividing by zero.
            if (clipPosition.W == 0f)
                clipPosition.W = 1E-06f;
            Vector3 ndcPosition = new Vector3(clipPosition.X / clipPosition.W, clipPosition.Y / clipPosition.W, clipPosition.Z / clipPosition.W);
            // Half sizes use integer division; for an 800x600 viewport, NDC (0.5, 0.5) gives X
            // 0.5*400+400 = 600 and Y -0.5*300+300 = 150, with Y negated because screen rows grow
            // downward.
            return new Vector2((int)Math.Round((double)(ndcPosition.X * (objGameScreen.Game.GraphicsDevice.Viewport.Width / 2))) + objGameScreen.Game.GraphicsDevice.Viewport.Width / 2, (float)((int)Math.Round((double)(-ndcPosition.Y * (objGameScreen.Game.GraphicsDevice.Viewport.Height / 2))) + objGameScreen.Game.GraphicsDevice.Viewport.Height / 2));
        }
    }
}
