using System;

using AnarchyEngine.Core.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AnarchyEngine.Core.Camera
{
    /// <summary>
    /// A 2D camera: its position is the world point shown at the centre of the screen. Objects
    /// drawn through it are moved from world space into screen space.
    /// </summary>
    public class clsCamera2D : clsObject2D
    {
        #region AnarchyEngine Methods

        /// <summary>
        /// The screen position of an object: its offset from the camera, from the viewport centre.
        /// </summary>
        public Vector2 ScreenPosition(clsObject2D objObject)
        {
            Viewport viewport = GameScreen.Game.GraphicsDevice.Viewport;
            return objObject.Position - myPosition + new Vector2(viewport.Width / 2f, viewport.Height / 2f);
        }

        /// <summary>
        /// Whether an object's screen position lies inside the viewport.
        /// </summary>
        public bool IsOnScreen(clsObject2D objObject)
        {
            Viewport viewport = GameScreen.Game.GraphicsDevice.Viewport;
            Vector2 screenPosition = ScreenPosition(objObject);
            return screenPosition.X >= 0 && screenPosition.X <= viewport.Width && screenPosition.Y >= 0 && screenPosition.Y <= viewport.Height;
        }

        #endregion

        #region Constructor

        public clsCamera2D()
            : base()
        {

        }

        public clsCamera2D(clsObjectBaseManager objectManager, string objectID)
            : base(objectManager, objectID)
        {

        }

        #endregion
    }
}
