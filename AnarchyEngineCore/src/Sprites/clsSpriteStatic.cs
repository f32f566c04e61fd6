/*
 * Draws a textured sprite through the game's shared SpriteBatch, using the position and degree
 * angle inherited from clsObject2D. Draw converts the angle to radians, then rotates and scales
 * the sprite about the texture centre. When a camera is assigned, it maps the position to screen
 * space. Update is an empty hook for subclasses. Texture must be set before Draw, and Draw must
 * run between the SpriteBatch's Begin and End.
 */
using AnarchyEngine;
using AnarchyEngine.Core.Camera;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Textures;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AnarchyEngine.Core.Sprites
{
    public class clsSpriteStatic : clsObject2D, iSpriteStatic
    {
        #region AnarchyEngine Variables

        /// <summary>
        /// Null means positions are drawn as raw screen coordinates.
        /// </summary>
        protected clsCamera2D myCamera;
        protected clsTexture2D myTexture;
        /// <summary>
        /// A scale of 1 and a white tint draw the texture at its own size and colours.
        /// </summary>
        protected float myScale = 1f;
        protected Color myColor = Color.White;
        protected bool myScreenClip = false;

        #endregion

        #region AnarchyEngine Properties

        /// <summary>
        /// Write-only, so subclasses read myCamera directly; assign null to go back to screen-space
        /// drawing.
        /// </summary>
        public clsCamera2D Camera
        {
            set { myCamera = value; }
        }

        public clsTexture2D Texture
        {
            get { return myTexture; }
            set { myTexture = value; }
        }

        public float Scale
        {
            get { return myScale; }
            set { myScale = value; }
        }

        public Color Color
        {
            get { return myColor; }
            set { myColor = value; }
        }

        #endregion

        #region AnarchyEngine Methods

        public virtual void Update(GameTime gameTime)
        {

        }

        public virtual void Draw(GameTime gameTime)
        {
            // The source rectangle spans the whole texture, so the full image is always drawn.
            Rectangle rSpace = new Rectangle(0, 0, myTexture.Resource.Width, myTexture.Resource.Height);
            // Integer division centres the origin, for example a 33x33 texture gives 16,16.
            Vector2 origin = new Vector2(myTexture.Resource.Width / 2, myTexture.Resource.Height / 2);

            // With a camera the position is converted to screen space; without one it is used
            // directly as a screen position.
            if (myCamera != null)
            {
                // Clipping only applies with a camera and myScreenClip is never set true here.
                if (myScreenClip == true)
                {
                    // With clipping on, a sprite the camera reports as off screen is skipped for
                    // this frame.
                    if (myCamera.IsOnScreen(this))
                    {
                        objGameScreen.Game.SpriteBatch.Draw(myTexture.Resource, myCamera.ScreenPosition(this), rSpace, myColor, MathHelper.ToRadians(myAngle), origin, myScale, SpriteEffects.None, 0f);
                    }
                }
                else
                {
                    objGameScreen.Game.SpriteBatch.Draw(myTexture.Resource, myCamera.ScreenPosition(this), rSpace, myColor, MathHelper.ToRadians(myAngle), origin, myScale, SpriteEffects.None, 0f);
                }
            }
            else
            {
                objGameScreen.Game.SpriteBatch.Draw(myTexture.Resource, myPosition, rSpace, myColor, MathHelper.ToRadians(myAngle), origin, myScale, SpriteEffects.None, 0f);
            }
        }

        #endregion

        #region Constructor

        public clsSpriteStatic()
            : base()
        {

        }

        public clsSpriteStatic(clsObjectBaseManager objectManager, string objectID)
            : base(objectManager, objectID)
        {

        }

        #endregion

    }
}
