/*
 * Gives a 3D object a projection matrix that callers can either set directly or build from the
 * game screen's viewport.
 */
using AnarchyEngine;
using AnarchyEngine.Core;
using AnarchyEngine.Core.ObjectModel;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace AnarchyEngine.Core.Camera
{
    public class clsCamera3D : clsObject3D
    {
        private Matrix myProjectionMatrix;

        public Matrix Projection
        {
            get { return myProjectionMatrix; }
            set { myProjectionMatrix = value; }
        }

        public void SetDefaultProjection()
        {
            // Builds a 45-degree (Pi/4) field of view using the viewport's width-to-height ratio,
            // so 1280x720 gives about 1.78, with the near plane at 0.0001 and the far plane at
            // 1000. The inherited objGameScreen must be set before this is called.
            myProjectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.Pi / 4f,((float)objGameScreen.Game.GraphicsDevice.Viewport.Width / ((float)objGameScreen.Game.GraphicsDevice.Viewport.Height)), 0.0001f, 1000.0f);
        }

        public clsCamera3D()
            : base()
        {

        }

        public clsCamera3D(clsObjectBaseManager objectManager, string objectID)
            : base(objectManager, objectID)
        {
            
        }
    }
}
