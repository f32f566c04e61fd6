/*
 * Draws a debug view of a model's skeleton, with a yellow sphere at each joint and a yellow line
 * from each bone to its parent. Render takes bone transforms at two animation times, blends them
 * by the interpolation factor, and applies the model's rotation fix and then the world matrix. It
 * then draws the spheres and lines with the camera's view and the given projection. The
 * constructor hands the game's graphics device to both helper renderers and initialises them, and
 * it must run before any Render call.
 */
#region Using Directives

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using AnarchyEngine.Core.Game;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.Collision;

#endregion

namespace AnarchyEngine.Core.Models
{
    public class clsSkeletonRenderer
    {
        private clsBoundingSphereRenderer objBSR = new clsBoundingSphereRenderer();
        private clsLineRenderer objLIR = new clsLineRenderer();
        public float JointSize = 0.5f;

        public clsSkeletonRenderer(clsGameBase game)
        {
            objBSR.GraphicsDevice = game.GraphicsDevice;
            objBSR.Initialise();
            objLIR.GraphicsDevice = game.GraphicsDevice;
            objLIR.Initialise();
        }
        public void Render(clsModel model, clsObject3D camera, Matrix world, Matrix projection, float animTimeA, float animTimeB, float interpolation)
        {
            BoundingSphere myRenderBS = new BoundingSphere();
            
            Matrix[] myMatricesA = model.GetBoneTransforms(animTimeA);
            Matrix[] myMatricesB = model.GetBoneTransforms(animTimeB);
            // RotationFix holds degrees. Under XNA's row-vector convention the rotations apply in
            // X, then Y, then Z order.
            Matrix modelFix = Matrix.Identity *
                              Matrix.CreateRotationX(MathHelper.ToRadians(model.RotationFix.X)) *
                              Matrix.CreateRotationY(MathHelper.ToRadians(model.RotationFix.Y)) *
                              Matrix.CreateRotationZ(MathHelper.ToRadians(model.RotationFix.Z));
            Vector3 myBonePos;
            Vector3 myBonePosParent;
            for (int i = 0; i <= myMatricesA.GetUpperBound(0); i++)
            {
                // Matrix.Lerp blends element by element, so with interpolation 0.25 each entry is
                // 75 percent pose A and 25 percent pose B. myMatricesB must be at least as long as
                // myMatricesA.
                myMatricesA[i] = Matrix.Lerp(myMatricesA[i], myMatricesB[i], interpolation);
                // The order matters: the animated bone transform comes first, then the model fix,
                // then world placement.
                myMatricesA[i] = myMatricesA[i] * modelFix * world;
            }

            objBSR.SetVertexDeclaration();
            for (int i = 0; i < model.Bones.Count; i++)
            {
                // Transforming the origin gives the matrix's translation, which is the joint's
                // world position. The transform array must cover every index below Bones.Count.
                myBonePos = Vector3.Transform(Vector3.Zero, myMatricesA[i]);
                myRenderBS.Center = myBonePos;
                myRenderBS.Radius = JointSize;
                objBSR.Draw(myRenderBS, Color.Yellow, camera.View, projection);
            }

            objLIR.SetVertexDeclaration();
            for (int i = 0; i < model.Bones.Count; i++)
            {
                // Root bones are skipped. Every other bone's parent ID must be a valid index into
                // the transform array.
                if (model.Bones[i].myParentID != -1)
                {
                    myBonePos = Vector3.Transform(Vector3.Zero, myMatricesA[i]);
                    myBonePosParent = Vector3.Transform(Vector3.Zero, myMatricesA[model.Bones[i].myParentID]);
                    objLIR.Draw(myBonePos, myBonePosParent,Color.Yellow, camera.View, projection);
                }
            }
        }
    }
}
