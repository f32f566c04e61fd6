using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.RenderTargets;

namespace AnarchyEngine.Core.GameScreen
{
    /// <summary>
    /// A 2D game screen: it draws into its own render target, whose texture is its output.
    /// Subclasses begin and end the target themselves in their Draw.
    /// </summary>
    public class clsGameScreen2D : clsGameScreenBase, iGameScreen2D
    {
        protected clsRenderTarget myRenderTarget;

        /// <summary>
        /// Null until the render target has been ended at least once.
        /// </summary>
        public override Texture2D OutPut
        {
            get { return myRenderTarget == null ? null : myRenderTarget.OutPut; }
        }
        protected override void LoadContent()
        {
            // The target is made first, so subclasses can use it once base.LoadContent returns.
            myRenderTarget = new clsRenderTarget();
            myRenderTarget.GameScreen = this;
            myRenderTarget.Initialise();

            base.LoadContent();
        }

        public clsGameScreen2D(clsObjectBaseManager objectManager, String objectID)
            : base(objectManager, objectID)
        {
        }
        public clsGameScreen2D()
            : base()
        {
        }
    }
}
