/*
 * A 3D game screen that owns one camera and one scene, both built in LoadContent. The camera gets
 * a default projection, and the scene is given this screen and the camera. The scene's static and
 * skinned render events are wired to two virtual hooks before the scene is initialised. Draw runs
 * the base draw and then has the scene render, and OutPut exposes the scene's Map_Final texture,
 * so subclasses add geometry by overriding the hooks.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Camera;
using AnarchyEngine.Core.Scene;

namespace AnarchyEngine.Core.GameScreen
{
    public class clsGameScreen3D : clsGameScreenBase, iGameScreen3D
    {
        protected clsScene myScene;
        protected clsCamera3D myCamera;

        public clsScene Scene { get { return myScene; } }
        public clsCamera3D Camera { get { return myCamera; } }

        public override Texture2D OutPut
        {
            get { return myScene.Map_Final; }
        }
        public override void Initialise()
        {
            base.Initialise();
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            // myScene is null until LoadContent has run, so Draw and OutPut depend on that call
            // having happened first.
            myScene.RenderScene();

        }

        /// <summary>
        /// Empty by default and reached through the scene's evRenderModelsStatic event, so
        /// overriding it is how a subclass adds static geometry to the scene's render.
        /// </summary>
        public virtual void RenderModelsStatic(clsScene objScene)
        {

        }

        public virtual void RenderModelsSkinned(clsScene objScene)
        {

        }
        protected override void LoadContent()
        {
            myCamera = new clsCamera3D();
            myCamera.GameScreen = this;
            myCamera.SetDefaultProjection();


            myScene = new clsScene(Game);
            myScene.GameScreen = this;
            myScene.Camera = myCamera;
            myScene.evRenderModelsStatic += new deRender(RenderModelsStatic);
            myScene.evRenderModelsSkinned += new deRender(RenderModelsSkinned);
            myScene.Initialise();

            base.LoadContent();
        }

        public clsGameScreen3D(clsObjectBaseManager objectManager, String objectID)
            : base(objectManager, objectID)
        {
        }
        public clsGameScreen3D()
            : base()
        { 
        }
    }
}
