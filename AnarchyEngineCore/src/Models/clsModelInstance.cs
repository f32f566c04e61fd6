/*
 * Places a shared clsModel in the scene, with its own position and rotation, bounding boxes and
 * animation state. The Model setter copies the model's mesh and bone boxes into this instance.
 * SetAnimation moves the current sequence (animA) into animB, loads animA from the model's table
 * and resets the blend value to 1. Each Update advances both sequences and lowers that value
 * toward 0. Render asks the model to draw each mesh for this instance and then recopies the boxes.
 * Model must be set before Render, SetAnimation or GetModelBoundingBoxes, because each of them
 * reads objModel.
 */
using System;
using System.Collections.Generic;

using AnarchyEngine;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Scene;
using AnarchyEngine.Core.Camera;
using AnarchyEngine.Core.Collision;
using AnarchyEngine.Core.Textures;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace AnarchyEngine.Core.Models
{
    public class clsModelInstance
    {
        #region AnarchyEngine Variables

        protected clsModel objModel;
        public clsObject3D myObject3D = new clsObject3D();

        public GraphicsDevice objGraphics;
        public clsScene objScene;
        public clsObject3D objCamera;

        public Matrix objProjectionMatrix;
        public Matrix[] myWorldTransforms;

        public List<stTextureSet> myTextures = new List<stTextureSet>();
        public List<clsObjectOrientedBoundingBox> myMeshBoundingBoxes = new List<clsObjectOrientedBoundingBox>();
        public List<clsObjectOrientedBoundingBox> myBoneBoundingBoxes = new List<clsObjectOrientedBoundingBox>();

        /// <summary>
        /// This amount is taken from myInterpolationPos on each Update. From 1 at 0.1 per call, it
        /// reaches 0 after about ten updates; a float leftover below 0 is clamped.
        /// </summary>
        public float myInterpolationSpeed = 0.1f;
        public float myInterpolationPos = 1f;

        #endregion

        #region Animation Variables

        /// <summary>
        /// animA holds the playing sequence and animB the one it replaced. Their fields are
        /// overwritten in place by SetAnimation rather than swapped for new objects.
        /// </summary>
        protected clsAnimationSequence animA = new clsAnimationSequence("", 0, 0, 0, false, false);
        protected clsAnimationSequence animB = new clsAnimationSequence("", 0, 0, 0, false, false);
        protected string currentAnimName = "";

        #endregion

        #region AnarchyEngine Properties

        public clsModel Model
        {
            get { return objModel; }

            set
            {
                // Setting a model rebuilds the box lists at once, so a null value throws here when
                // objModel.Meshes is read.
                objModel = value;
                
                // Create bounding boxes
                GetModelBoundingBoxes();
            }
        }

        public Matrix WorldMatrix
        {
            // Rotation is applied before translation, so the model turns about its own origin and
            // is then moved to Position. The leading Identity has no effect on the product.
            get { return Matrix.Identity * Matrix.CreateFromQuaternion(myObject3D.Rotation) * Matrix.CreateTranslation(myObject3D.Position); }
        }

        #endregion

        #region Animation Properties

        public float animTimeA
        {
            get { return animA.myPosition; }
        }

        public float animTimeB
        {
            get { return animB.myPosition; }
        }

        #endregion

        #region AnarchyEngine Methods

        public bool AnimFinished()
        {
            // Reports only the current sequence; animB is not consulted.
            return animA.AnimFinished();
        }

        public void SetAnimation(string sAnimName)
        {
            // Check we are not already playing the animation
            if (sAnimName == currentAnimName) return;
            
            // Store the name of the animation we are setting to current
            currentAnimName = sAnimName;

            int animIndex = objModel.GetAnimationIndex(sAnimName);
            
            if (animIndex != -1)
            {
                // Set the last animation
                animB.myName = animA.myName;
                // Copies the outgoing sequence field by field, including how far it had played.
                animB.myStart = animA.myStart;
                animB.myEnd = animA. myEnd;
                animB.mySpeed = animA.mySpeed;
                animB.myLooping = animA.myLooping;
                animB.myPosition = animA.myPosition;

                // Set the current animation
                animA.myName = objModel.Animations[animIndex].myName;
                animA.myStart = objModel.Animations[animIndex].myStart;
                animA.myEnd = objModel.Animations[animIndex].myEnd;
                animA.mySpeed = objModel.Animations[animIndex].mySpeed;
                animA.myLooping = objModel.Animations[animIndex].myLooping;
                animA.myPosition = objModel.Animations[animIndex].myPosition;

                // Check if we want to randomise the start of the anim
                if (objModel.Animations[animIndex].myRandomStart == true)
                {
                    // Picks a whole-number starting frame between start and end inclusive, so 10
                    // and 20 give any of 10 to 20.
                    animA.myPosition = Helpers.Random.RandomInteger(animA.myStart, animA.myEnd);
                }

                // The blend restarts at 1 only when the name was found in the model.
                myInterpolationPos = 1;
            }
        }

        /// <summary>
        /// Both lists are emptied first, so calling this repeatedly never accumulates boxes. It
        /// runs from the Model setter and after every Render.
        /// </summary>
        public void GetModelBoundingBoxes()
        {
            // clear the current bounding boxes
            myMeshBoundingBoxes.Clear();
            myBoneBoundingBoxes.Clear();

            // loop for each mesh in the model
            for (int i = 0; i < objModel.Meshes.Count; i++)
            {
                // Create some new OBB's
                clsObjectOrientedBoundingBox tempOBB = new clsObjectOrientedBoundingBox();

                // Copy the current model data
                tempOBB.Min = objModel.Meshes[i].myBoundingBox.Min;
                tempOBB.Max = objModel.Meshes[i].myBoundingBox.Max;
                tempOBB.Transforms = objModel.Meshes[i].myBoundingBox.Transforms;

                // Add to the lists
                myMeshBoundingBoxes.Add(tempOBB);
            }

            // loop for each bone in the model
            for (int i = 0; i < objModel.Bones.Count; i++)
            {
                // Copy the current model data
                clsObjectOrientedBoundingBox tempOBB = new clsObjectOrientedBoundingBox();
                tempOBB.Min = objModel.Bones[i].myBoundingBox.Min;
                tempOBB.Max = objModel.Bones[i].myBoundingBox.Max;
                tempOBB.Transforms = objModel.Bones[i].myBoundingBox.Transforms;

                // Add to the lists
                myBoneBoundingBoxes.Add(tempOBB);
            }
        }

        public void Update()
        {
            // Update the current animation positions
            // Update Animation Positions
            animA.Update();
            animB.Update();
            
            // Update Interpolation
            if (myInterpolationPos > 0)
            {
                myInterpolationPos -= myInterpolationSpeed;
            }
                
            // Keeps the blend value from going below 0 once the subtraction overshoots.
            if (myInterpolationPos < 0)
            {
                myInterpolationPos = 0;
            }
        }

        /// <summary>
        /// Draws mesh i through the model, passing this instance and the scene, and always passing
        /// 0 as the last argument. The boxes are copied again after all meshes are drawn.
        /// </summary>
        public virtual void Render(clsCamera3D camera)
        {
            // Call the model's render method for each mesh
            for (int i = 0; i < objModel.Meshes.Count; i++)
            {
                // Render the mesh based on current mode
                objModel.Render(objScene, this, camera, i, 0);
            }

            // Refresh the bounding boxes
            GetModelBoundingBoxes();
        }


        #endregion
    }
}
