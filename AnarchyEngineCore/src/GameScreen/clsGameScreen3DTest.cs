/*
 * A test 3D screen that draws a six-patch terrain system and lets the keyboard fly the camera
 * around it. LoadContent builds on the base scene and camera, then creates the terrain mesh and
 * places the camera. Update maps held keys to camera moves, and Enter and Backspace rebuild the
 * mesh after a distance check or a spherify pass. RenderModelsStatic is reached through the
 * scene's static-render event. It draws the terrain with culling off and optional wireframe, then
 * draws ShowTC output inside a sprite batch. OutPut returns the scene's color map instead of the
 * final map.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using AnarchyEngine.Core.Collision;
using AnarchyEngine.Core.Terrain;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Textures;
using AnarchyEngine.Core.Scene;



namespace AnarchyEngine.Core.GameScreen
{
    public class clsGameScreen3DTest : clsGameScreen3D
    {
        private clsBoundingSphereRenderer myBSR;

        private clsTerrainSystem myTS;

        private Boolean bWireFrame;


        public override Texture2D OutPut
        {
            get { return myScene.Map_Color; }
        }
        protected override void LoadContent()
        {
            // Must run first, because the base creates myScene and myCamera, which the terrain
            // system and the camera position below use.
            base.LoadContent();

            
            myBSR = new clsBoundingSphereRenderer();
            myBSR.GraphicsDevice = Game.GraphicsDevice;
            myBSR.Initialise();
            


            myTS = new clsTerrainSystem();
            myTS.GameScreen = this;
            myTS.Initialise();
            myTS.CreateMesh();

            // Starts the camera above the top patch, which its matrix lifts to y 5.001.
            myCamera.Position = new Vector3(0, 11, 0);

            System.Threading.Thread.Sleep(1000);
            myState = enGameScreenState.FadeIn;
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Held keys are read from the current keyboard state, so each one acts on every Update
            // while it is down. Up moves the camera 0.1 per frame, Q moves it 0.001 and E moves it
            // 0.00001 for finer approach.
            if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.Up))
            {
                myCamera.MoveForward(0.1f);
            }
            if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.Q))
            {
                myCamera.MoveForward(0.001f);
            }
            if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.E))
            {
                myCamera.MoveForward(0.00001f);
            }

            if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.Down))
            {
                myCamera.MoveBackward(0.1f);
            }
            if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.Left))
            {
                myCamera.YawLeft(1);
            }
            if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.Right))
            {
                myCamera.YawRight(1);
            }
            if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.W))
            {
                myCamera.StrafeUp(0.1f);
            }
            if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.S))
            {
                myCamera.StrafeDown(0.1f);
            }
            if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.A))
            {
                myCamera.StrafeLeft(0.1f);
            }
            if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.D))
            {
                myCamera.StrafeRight(0.1f);
            }

            if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.R))
            {
                myCamera.PitchDown(1);
            }
            if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.F))
            {
                myCamera.PitchUp(1);
            }

            // While Enter is held, every frame reruns the distance check with threshold 10 against
            // the camera position and rebuilds all GPU buffers.
            if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.Enter))
            {
                myTS.DistanceCheck(10, myCamera.Position);
                myTS.CreateMesh();
            }

            // This uses IsNewKeyPress instead of the held-key test above, so P does not flip the
            // flag on every frame it is held.
            if (objGame.Controller.IsNewKeyPress(Keys.P))
            {
                bWireFrame = !bWireFrame;
            }

            // Spherify changes the shared vertex list in place, and CreateMesh uploads it.
            // Repeating the pass while Backspace is held leaves vertices unchanged after the first
            // frame: a vertex already at length 5 normalises and scales back to itself. Only the
            // buffer rebuild is repeated.
            if (objGame.Controller.newKeyboardState.IsKeyDown(Keys.Back))
            {
                myTS.Spherify();
                myTS.CreateMesh();
            }
        }

        public override void RenderModelsStatic(clsScene objScene)
        {
            base.RenderModelsStatic(objScene);
            // Wireframe is applied only while the flag is set, and fill mode is put back to Solid
            // after the terrain draw so that later drawing is not left in wireframe.
            if (bWireFrame) objGame.GraphicsDevice.RenderState.FillMode = FillMode.WireFrame;
            // Culling is off, so patch triangles draw whichever way their winding ends up after
            // each patch's rotation.
            objGame.GraphicsDevice.RenderState.CullMode = CullMode.None;
            // The terrain's vertex declaration must be on the device before Render issues its
            // indexed draw.
            myTS.SetVertexDeclaration();
            myTS.Render(myScene, myCamera);
            objGame.GraphicsDevice.RenderState.FillMode = FillMode.Solid;

            // ShowTC is called between Begin and End, so its output goes through the game's
            // SpriteBatch with alpha blending.
            objGame.SpriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            myTS.ShowTC(myCamera, this);
            objGame.SpriteBatch.End();
        }
        public clsGameScreen3DTest(clsObjectBaseManager objectManager, String objectID)
            : base(objectManager, objectID)
        {
        }
        public clsGameScreen3DTest()
            : base()
        { 
        }

    }
}
