/*
 * A post-process effect that loads the Refract shader and selects its PostProcess technique. On
 * each SetParameters call it binds a second render target's texture as TextureRefract, after the
 * base parameters are set.
 */
#region Using Directives

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AnarchyEngine.Core.RenderTargets;
using AnarchyEngine.Core.ObjectModel;

#endregion

namespace AnarchyEngine.Core.PostProcess
{
    public class clsPostProcess_Refract : clsPostProcess, iPostProcess_Refract
    {
        protected clsRenderTarget myRefraction;
        public clsRenderTarget Refraction
        {
            set { this.myRefraction = value; }
        }
        public override void LoadContent(string resourceID)
        {
            // resourceID is ignored, because the shader path is fixed.
            this.myEffect = this.objGameScreen.Content.Load<Effect>(@"Core\Shaders\Post\Refract");
            this.myEffect.CurrentTechnique = this.myEffect.Techniques["PostProcess"];
            
        }
        public override void SetParameters(GameTime gameTime)
        {
            base.SetParameters(gameTime);
            // Without a Refraction target, TextureRefract is not set by this call.
            if (this.myRefraction != null) myEffect.Parameters["TextureRefract"].SetValue(this.myRefraction.OutPut);
        }


        public clsPostProcess_Refract(clsObjectBaseManager objectManager, string objectID) : base(objectManager, objectID) { }
        public clsPostProcess_Refract() { }
    }
}
