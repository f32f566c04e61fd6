/*
 * Wraps an off-screen target the size of the back buffer. Initialise creates it with the chosen
 * surface format and a 24-bit depth buffer, Begin binds it to the device at SurfaceIndex, and End
 * unbinds it and captures its texture into OutPut. Calls must go Initialise, then Begin, then End,
 * and OutPut stays null until the first End.
 */
#region Using Directives

using Microsoft.Xna.Framework.Graphics;
using AnarchyEngine.Core.ObjectModel;

#endregion

namespace AnarchyEngine.Core.RenderTargets
{
    public class clsRenderTarget : clsObjectComponent, iRenderTarget
    {
        protected RenderTarget2D myTarget;
        /// <summary>
        /// SurfaceFormat must be set before Initialise, because later changes do not alter a target
        /// that already exists.
        /// </summary>
        protected SurfaceFormat mySurfaceFormat = SurfaceFormat.Color;
        public SurfaceFormat SurfaceFormat
        {
            get { return this.mySurfaceFormat; }
            set { this.mySurfaceFormat = value; }
        }
        protected Texture2D myTexture;
        protected int mySurfaceIndex = 0;
        public int SurfaceIndex
        {
            get { return mySurfaceIndex; }
            set { mySurfaceIndex = value; }
        }
        public Texture2D OutPut
        {
            get { return this.myTexture; }
        }
        public override void Initialise()
        {
            base.Initialise();
            // The size is read once here, so a later resize of the back buffer leaves the target
            // at its old size.
            PresentationParameters p = this.objGameScreen.Game.GraphicsDevice.PresentationParameters;
            int width = p.BackBufferWidth;
            int height = p.BackBufferHeight;
            this.myTarget = new RenderTarget2D(this.objGameScreen.Game.GraphicsDevice, width, height, false, this.mySurfaceFormat, DepthFormat.Depth24, 0, RenderTargetUsage.PreserveContents);
        }
        public void Begin()
        {
            this.objGameScreen.Game.GraphicsDevice.SetRenderTarget(SurfaceIndex, this.myTarget);   
        }
        public void End()
        {
            this.objGameScreen.Game.GraphicsDevice.SetRenderTarget(SurfaceIndex, null);
            this.myTexture = this.myTarget.GetTexture();
        }

        public clsRenderTarget(clsObjectBaseManager objectManager, string objectID) : base(objectManager, objectID) { }
        public clsRenderTarget() { }
    }
}
