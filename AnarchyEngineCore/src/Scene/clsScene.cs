using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AnarchyEngine.Core.Game;
using AnarchyEngine.Core.Camera;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.RenderTargets;

namespace AnarchyEngine.Core.Scene
{
    /// <summary>
    /// Renders a 3D screen's models into its colour map in one pass of the model effect. The
    /// handlers of the two render events set the Models_* parameters, commit them and draw.
    /// </summary>
    public class clsScene : clsObjectComponent
    {
        #region Declarations
        protected clsGameBase objGame;
        protected clsCamera3D myCamera;
        /// <summary>
        /// Back-buffer-sized, with a depth buffer, so models hide one another.
        /// </summary>
        protected clsRenderTarget myRenderTargetColor;

        /// <summary>
        /// Loaded in Initialise. RenderScene begins it and its pass before raising the events.
        /// </summary>
        public Effect effect_Models;

        public event deRender evRenderModelsStatic;
        public event deRender evRenderModelsSkinned;
        #endregion

        #region Properties
        public clsCamera3D Camera
        {
            set { myCamera = value; }
        }

        /// <summary>
        /// Null until RenderScene has run once.
        /// </summary>
        public Texture2D Map_Color
        {
            get { return myRenderTargetColor.OutPut; }
        }

        /// <summary>
        /// There is only the colour pass, so the final map is the colour map.
        /// </summary>
        public Texture2D Map_Final
        {
            get { return myRenderTargetColor.OutPut; }
        }

        // Each setter writes the model effect's parameter of the same name; CommitChanges sends it
        // to the shader.
        public Matrix Models_View
        {
            set { effect_Models.Parameters["Models_View"].SetValue(value); }
        }
        public Matrix Models_Projection
        {
            set { effect_Models.Parameters["Models_Projection"].SetValue(value); }
        }
        public Matrix Models_WVP
        {
            set { effect_Models.Parameters["Models_WVP"].SetValue(value); }
        }
        public Matrix Models_World
        {
            set { effect_Models.Parameters["Models_World"].SetValue(value); }
        }
        public Matrix[] Models_Bones
        {
            set { effect_Models.Parameters["Models_Bones"].SetValue(value); }
        }
        public Texture2D Models_TextureDiffuse
        {
            set { effect_Models.Parameters["Models_TextureDiffuse"].SetValue(value); }
        }
        public Texture2D Models_TextureNormal
        {
            set { effect_Models.Parameters["Models_TextureNormal"].SetValue(value); }
        }
        public Texture2D Models_TextureSpecular
        {
            set { effect_Models.Parameters["Models_TextureSpecular"].SetValue(value); }
        }
        public Texture2D Models_TextureGlow
        {
            set { effect_Models.Parameters["Models_TextureGlow"].SetValue(value); }
        }
        public Texture2D Models_TextureReflect
        {
            set { effect_Models.Parameters["Models_TextureReflect"].SetValue(value); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// GameScreen must be set first: the effect comes through its content manager and the
        /// render target takes its size from the screen's device.
        /// </summary>
        public override void Initialise()
        {
            base.Initialise();

            effect_Models = objGameScreen.Content.Load<Effect>(@"Core\Shaders\Models");

            myRenderTargetColor = new clsRenderTarget();
            myRenderTargetColor.GameScreen = objGameScreen;
            myRenderTargetColor.Initialise();
        }

        public void RenderScene()
        {
            myRenderTargetColor.Begin();
            objGame.GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.Black, 1.0f, 0);

            // Sprite batches drawn since the last frame leave depth off and blending on.
            objGame.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            objGame.GraphicsDevice.BlendState = BlendState.Opaque;

            effect_Models.Begin();
            foreach (EffectPass pass in effect_Models.CurrentTechnique.Passes)
            {
                pass.Begin();
                // Static models first, then skinned; each handler commits its own parameters.
                if (evRenderModelsStatic != null)
                    evRenderModelsStatic(this);
                if (evRenderModelsSkinned != null)
                    evRenderModelsSkinned(this);
                pass.End();
            }
            effect_Models.End();

            myRenderTargetColor.End();
        }
        #endregion

        #region Constructors
        public clsScene(clsGameBase game)
            : base()
        {
            objGame = game;
        }
        #endregion
    }
}
