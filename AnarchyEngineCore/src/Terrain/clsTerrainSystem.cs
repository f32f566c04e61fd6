/*
 * Builds and draws terrain from six patches, each placed by its own matrix as one face of a cube
 * around the origin. Every patch is created with size 10 and level 1, then turned by a rotation
 * and shifted 5.001 along one axis. CreateMesh resets Indices, calls GetIndices on every patch,
 * and uploads the Vertices and Indices lists into new GPU buffers before tangents are computed.
 * DistanceCheck forwards to each patch, and Spherify moves every vertex onto a sphere of radius 5.
 * Render sets the scene's model-effect matrices and textures and then draws the buffers through
 * RenderGeometry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Scene;
using AnarchyEngine.Core.Models;
using AnarchyEngine.Core.Textures;
using AnarchyEngine.Core.Camera;
using AnarchyEngine.Core.GameScreen;

namespace AnarchyEngine.Core.Terrain
{
    public class clsTerrainSystem : clsObjectComponent
    {
        private clsTerrainPatch myPatchTP;
        private clsTerrainPatch myPatchLT;
        private clsTerrainPatch myPatchRT;
        private clsTerrainPatch myPatchBT;
        private clsTerrainPatch myPatchFT;
        private clsTerrainPatch myPatchBK;

        private int myLODMin = 1;
        private int myLODMax = 10;

        public int LODMin { get { return myLODMin; } set { myLODMin = value; } }
        public int LODMax { get { return myLODMax; } set { myLODMax = value; } }


        /// <summary>
        /// Public lists that CreateMesh uploads. Vertices is never reset here, so Spherify and
        /// CreateMesh work on whatever it holds; Indices gets a new list on every CreateMesh.
        /// </summary>
        public List<stVertexFormat> Vertices = new List<stVertexFormat>();
        public List<short> Indices = new List<short>();
        private VertexBuffer myVB;
        private IndexBuffer myIB;
        private VertexDeclaration myVD;

        private clsTexture2D myTX;

        public void ShowTC(clsCamera3D objCam, clsGameScreenBase objScreen)
        {
            myPatchTP.ShowTC(objCam, objScreen);
        }
        
        public override void Initialise()
        {
            base.Initialise();
            

            // CalculateTangents takes this declaration by ref, so after CreateMesh the field may
            // hold a different declaration than the one built here, and SetVertexDeclaration
            // applies whichever is current.
            myVD = new VertexDeclaration(stVertexFormat.VertexElements);

            myTX = new clsTexture2D();
            myTX.GameScreen = this.GameScreen;
            // One rock texture is loaded here, and Render binds it to all five material slots.
            myTX.LoadContent("Textures\\rock");

            myPatchTP = new clsTerrainPatch();
            myPatchTP.TerrainSystem = this;
            myPatchTP.GameScreen = objGameScreen;
            myPatchTP.Initialise();
            // This patch is flipped 180 degrees about X and lifted to y 5.001. The bottom patch
            // below keeps its orientation and drops to y -5.001.
            myPatchTP.Matrix = Matrix.CreateRotationX(MathHelper.ToRadians(-180)) * Matrix.CreateTranslation(0, 5.001f, 0);
            myPatchTP.CreatePatch(new Vector3(0, 0, 0), 10f, 1);
            myPatchTP.FixTextureCoords();

            myPatchBT = new clsTerrainPatch();
            myPatchBT.TerrainSystem = this;
            myPatchBT.GameScreen = objGameScreen;
            myPatchBT.Initialise();
            myPatchBT.Matrix = Matrix.CreateRotationX(MathHelper.ToRadians(0)) * Matrix.CreateTranslation(0, -5.001f, 0);
            myPatchBT.CreatePatch(new Vector3(0, 0, 0), 10f, 1);
            myPatchBT.FixTextureCoords();

            myPatchLT = new clsTerrainPatch();
            myPatchLT.TerrainSystem = this;
            myPatchLT.GameScreen = objGameScreen;
            myPatchLT.Initialise();
            // The two side patches rotate -90 and 90 degrees about Z and shift by -5.001 and 5.001
            // on X. The last two rotate -90 and 90 degrees about X and shift by 5.001 and -5.001
            // on Z.
            myPatchLT.Matrix = Matrix.CreateRotationZ(MathHelper.ToRadians(-90)) * Matrix.CreateTranslation(-5.001f, 0, 0);
            myPatchLT.CreatePatch(new Vector3(0, 0, 0), 10f, 1);
            myPatchLT.FixTextureCoords();

            myPatchRT = new clsTerrainPatch();
            myPatchRT.TerrainSystem = this;
            myPatchRT.GameScreen = objGameScreen;
            myPatchRT.Initialise();
            myPatchRT.Matrix = Matrix.CreateRotationZ(MathHelper.ToRadians(90)) * Matrix.CreateTranslation(5.001f, 0, 0);
            myPatchRT.CreatePatch(new Vector3(0, 0, 0), 10f, 1);
            myPatchRT.FixTextureCoords();

            myPatchFT = new clsTerrainPatch();
            myPatchFT.TerrainSystem = this;
            myPatchFT.GameScreen = objGameScreen;
            myPatchFT.Initialise();
            myPatchFT.Matrix = Matrix.CreateRotationX(MathHelper.ToRadians(-90)) * Matrix.CreateTranslation(0, 0, 5.001f);
            myPatchFT.CreatePatch(new Vector3(0, 0, 0), 10f, 1);
            myPatchFT.FixTextureCoords();

            myPatchBK = new clsTerrainPatch();
            myPatchBK.TerrainSystem = this;
            myPatchBK.GameScreen = objGameScreen;
            myPatchBK.Initialise();
            myPatchBK.Matrix = Matrix.CreateRotationX(MathHelper.ToRadians(90)) * Matrix.CreateTranslation(0, 0, -5.001f);
            myPatchBK.CreatePatch(new Vector3(0, 0, 0), 10f, 1);
            myPatchBK.FixTextureCoords();

        }
        /// <summary>
        /// Passes the same threshold and point to all six patches. Nothing changes on the GPU until
        /// CreateMesh runs, which the test screen calls straight after.
        /// </summary>
        public void DistanceCheck(float threshold, Vector3 pointOfReference)
        {

            myPatchTP.DistanceCheck(threshold, pointOfReference);
            myPatchBT.DistanceCheck(threshold, pointOfReference);
            myPatchLT.DistanceCheck(threshold, pointOfReference);
            myPatchRT.DistanceCheck(threshold, pointOfReference);
            myPatchFT.DistanceCheck(threshold, pointOfReference);
            myPatchBK.DistanceCheck(threshold, pointOfReference);


        }
        public void Spherify()
        {
            // Each vertex is rescaled to length 5: (6,8,0) becomes (3,4,0), and (3,4,0) stays as
            // it is. A vertex at the origin normalises to NaN. The struct is copied out, changed
            // and written back because list elements are value copies. Only the CPU list changes
            // until CreateMesh is called.
            for (int a = 0; a < Vertices.Count; ++a)
            {
                stVertexFormat V = Vertices[a];
                V.position = Vector3.Normalize(V.position);
                V.position = V.position * 5;
                Vertices[a] = V;
            }
        }
        public void CreateMesh()
        {

            // Indices is reset on each call, so the index buffer reflects only this call's
            // GetIndices results. Vertices is not reset.
            Indices = new List<short>();

            myPatchTP.FixTextureCoords();
            myPatchTP.GetIndices();
            myPatchBT.GetIndices();
            myPatchLT.GetIndices();
            myPatchRT.GetIndices();
            myPatchFT.GetIndices();
            myPatchBK.GetIndices();
            

            // Buffers are recreated on every call, sized by their element counts; the old ones
            // are released.
            if (myVB != null) myVB.Dispose();
            if (myIB != null) myIB.Dispose();
            myVB = new VertexBuffer(objGameScreen.Game.GraphicsDevice, myVD, Vertices.Count, BufferUsage.None);
            myVB.SetData<stVertexFormat>(Vertices.ToArray());

            // Indices are stored as shorts, so no index above 32767 fits in the list.
            myIB = new IndexBuffer(objGameScreen.Game.GraphicsDevice, IndexElementSize.SixteenBits, Indices.Count, BufferUsage.None);
            myIB.SetData<short>(Indices.ToArray());

            // This runs after both buffers are filled, so tangents come from the uploaded data.
            // myVB and myVD go by ref, which lets the call replace them with new objects.
            Tangents.CalculateTangents(myIB, ref myVB, ref myVD, true, true, 0);
            
        }
        public void SetVertexDeclaration()
        {
            objGameScreen.Game.GraphicsDevice.VertexDeclaration = myVD;
        }
        public void Render(clsScene scene, clsCamera3D camera)
        {
            // With an identity world matrix, WVP reduces to View * Projection.
            Matrix Mat = Matrix.Identity;

            scene.Models_View = camera.View;
            scene.Models_Projection = camera.Projection;
            scene.Models_WVP = Mat * camera.View * camera.Projection;
            scene.Models_World = Mat;

            scene.Models_TextureDiffuse = myTX.Resource;
            scene.Models_TextureNormal = myTX.Resource;
            scene.Models_TextureSpecular = myTX.Resource;
            scene.Models_TextureGlow = myTX.Resource;
            scene.Models_TextureReflect = myTX.Resource;
            
            // CommitChanges pushes the parameters set above to the effect before the draw, which
            // XNA needs when parameters change inside an active pass.
            scene.effect_Models.CommitChanges();

            RenderGeometry();

        }
        public void RenderGeometry()
        {
            // Draws the whole mesh from stream 0: vertices 0 through Vertices.Count and
            // Indices.Count / 3 triangles, so 600 indices give 200 triangles. These counts match
            // the buffers only while the lists are unchanged in size since the last CreateMesh.
            objGameScreen.Game.GraphicsDevice.Vertices[0].SetSource(myVB, 0, stVertexFormat.SizeInBytes);
            objGameScreen.Game.GraphicsDevice.Indices = myIB;
            objGameScreen.Game.GraphicsDevice.DrawIndexedPrimitives(
                PrimitiveType.TriangleList,
                0,
                0,
                Vertices.Count,
                0,
                Indices.Count / 3);
        }
    }
}
