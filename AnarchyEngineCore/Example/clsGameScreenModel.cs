using System;
using System.IO;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.Models;
using AnarchyEngine.Core.Models.Importers;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Scene;
using AnarchyEngine.Core.Textures;

namespace AnarchyEngine.Example
{
    /// <summary>
    /// Shows the model in FileName turning on the spot, its skeleton drawn over it. A MilkShape
    /// ASCII model is drawn through the scene; an M2 (by its extension) is drawn by clsM2 and its
    /// skeleton taken from its MilkShape export.
    /// </summary>
    public class clsGameScreenModel : clsGameScreen3D
    {
        public static string FileName;

        private clsM2 myM2;
        private clsModel myModel;
        private clsModelInstance myInstance;
        private clsSkeletonRenderer mySkeleton;
        private Texture2D myTexture;

        protected override void LoadContent()
        {
            base.LoadContent();

            string fileName = FileName;
            if (Path.GetExtension(fileName).ToLowerInvariant() == ".m2")
            {
                myM2 = new clsM2();
                myM2.Load(fileName);
                myM2.Graphics = Game.GraphicsDevice;
                fileName = Path.GetTempFileName();
                myM2.Export(fileName, enM2_ExportFormat.MilkShapeAscii);
            }

            // Loaded, baked (CreateModel before SetupBones) and given one looping animation.
            myModel = clsMilkShapeAscii.Load(fileName, Game);
            if (myM2 != null)
                File.Delete(fileName);
            myModel.GameScreen = this;
            myModel.CreateModel();
            myModel.SetupBones();
            myModel.CreateBuffers();
            myModel.Animations.Add(new clsAnimationSequence("ALL", 0, myModel.FrameCount - 1, 0.25f, true, false));

            // The placeholder rock is plain white.
            myTexture = Content.Load<Texture2D>(@"Textures\rock");
            myInstance = new clsModelInstance();
            myInstance.Model = myModel;
            myInstance.objScene = myScene;
            myInstance.myTextures.Add(new stTextureSet(myTexture, null, null, null, null));
            myInstance.SetAnimation("ALL");

            // The camera stands back from the meshes' bounding boxes and above them, looking down at
            // their centre.
            BoundingBox box = new BoundingBox(myModel.Meshes[0].myBoundingBox.Min, myModel.Meshes[0].myBoundingBox.Max);
            foreach (clsMesh objMesh in myModel.Meshes)
                box = BoundingBox.CreateMerged(box, new BoundingBox(objMesh.myBoundingBox.Min, objMesh.myBoundingBox.Max));
            float size = Vector3.Distance(box.Min, box.Max);
            myCamera.Position = (box.Min + box.Max) / 2 + new Vector3(0, size / 2, size * 1.5f);
            myCamera.PitchDown(18.4f);

            mySkeleton = new clsSkeletonRenderer(Game);
            mySkeleton.JointSize = size / 40;

            myState = enGameScreenState.FadeIn;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            myInstance.myObject3D.YawLeft(1);
            myInstance.Update();
            myInstance.myWorldTransforms = myModel.GetWorldTransforms(myInstance);
        }

        public override void RenderModelsSkinned(clsScene objScene)
        {
            if (myM2 != null)
            {
                myM2.MatrixView = myCamera.View;
                myM2.MatrixProjection = myCamera.Projection;
                myM2.Render(myInstance.WorldMatrix, myTexture);
            }
            else
            {
                myInstance.Render(myCamera);
            }

            // Drawn over the model, not hidden inside it.
            Game.GraphicsDevice.DepthStencilState = DepthStencilState.None;
            mySkeleton.Render(myModel, myCamera, myInstance.WorldMatrix, myCamera.Projection,
                              myInstance.animTimeA, myInstance.animTimeB, myInstance.myInterpolationPos);
        }

        public clsGameScreenModel(clsObjectBaseManager objectManager, String objectID)
            : base(objectManager, objectID)
        {
        }
    }
}
