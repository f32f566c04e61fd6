/*
 * Holds a model as meshes, bones and animation data, and turns it into per-frame matrices and GPU
 * buffers for drawing. CreateModel flattens each mesh's source vertices and triangles into
 * Vertices and Indices. SetupBones then bakes one bone matrix and one skin matrix per frame from
 * the position and rotation keys, reading the flattened Vertices for its bounds. CreateBuffers
 * uploads the flattened lists. At draw time GetWorldTransforms blends skin matrices for two
 * animation times, UpdateBoundingBoxes and Render take that array, and RenderGeometry draws one
 * mesh from the buffers whose list positions match myMeshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using AnarchyEngine.Core.Textures;
using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.Scene;
using AnarchyEngine.Core.Camera;
using AnarchyEngine.Core.ObjectModel;

namespace AnarchyEngine.Core.Models
{
    [Serializable]
    public class clsModel : clsObject3D, iModel
    {
        #region Properties
        /// <summary>
        /// Skinned models yield one matrix per bone from the transform methods; Static models yield
        /// a single matrix, so callers index the result differently.
        /// </summary>
        protected enModelType myModelType = enModelType.Skinned;
        public enModelType ModelType
        {
            get { return myModelType; }
            set { myModelType = value; }
        }
        
        protected List<clsMesh> myMeshes = new List<clsMesh>();
        public List<clsMesh> Meshes
        {
            get { return myMeshes; }
            set { myMeshes = value; }
        }

        protected List<clsBone> myBones = new List<clsBone>();
        public List<clsBone> Bones
        {
            get { return myBones; }
            set { myBones = value; }
        }
        
        protected List<clsAnimationSequence> myAnimations = new List<clsAnimationSequence>();
        public List<clsAnimationSequence> Animations
        {
            get { return myAnimations; }
            set { myAnimations = value; }
        }
        
        /// <summary>
        /// Number of frames SetupBones bakes; each bone ends up with this many entries in its bone
        /// and skin keyframe lists, and the float time passed to the transform methods indexes into
        /// them.
        /// </summary>
        protected int myFrameCount = 0;
        public int FrameCount
        {
            get { return myFrameCount; }
            set { myFrameCount = value; }
        }

        /// <summary>
        /// Cached rotation built by the RotationFix setter; it stays identity until that setter
        /// runs.
        /// </summary>
        private Matrix myPreRot = Matrix.Identity;

        /// <summary>
        /// Rotation in degrees, applied about X, then Y, then Z; the setter rebuilds myPreRot,
        /// which GetWorldTransforms places before each instance's world matrix. For example (-90,
        /// 0, 0) gives a quarter turn of -π/2 about X.
        /// </summary>
        private Vector3 myRotationFix = Vector3.Zero;
        public Vector3 RotationFix
        {
            get { return myRotationFix; }
            set 
            {
                myRotationFix = value;
                myPreRot = Matrix.Identity * Matrix.CreateRotationX(MathHelper.ToRadians(myRotationFix.X)) *
                                             Matrix.CreateRotationY(MathHelper.ToRadians(myRotationFix.Y)) *
                                             Matrix.CreateRotationZ(MathHelper.ToRadians(myRotationFix.Z));
            }
        }
        
        /// <summary>
        /// The GPU buffers are excluded from XML serialization and are rebuilt by CreateBuffers;
        /// entry i belongs to myMeshes[i].
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        protected List<VertexBuffer> VertexBuffers = new List<VertexBuffer>();
        [System.Xml.Serialization.XmlIgnoreAttribute]
        protected List<IndexBuffer> IndexBuffers = new List<IndexBuffer>();
        #endregion

        #region Reference Methods
        /// <summary>
        /// Linear search by exact, case-sensitive name; returns the first match, or -1 when no mesh
        /// has that name. The bone and animation lookups below work the same way.
        /// </summary>
        public int GetMeshIndex(string meshName)
        {
            int result = -1;
            for (int i = 0; i < myMeshes.Count; i++)
            {
                if (myMeshes[i].myName == meshName) { result = i; break; }
            }
            return result;
        }

        /// <summary>
        /// SetupBones uses this to resolve parent names, so a bone whose parent name matches no
        /// bone gets -1 and is treated as a root.
        /// </summary>
        public int GetBoneIndex(string boneName)
        {
            int result = -1;
            for (int i = 0; i < myBones.Count; i++)
            {
                if (myBones[i].myName == boneName) { result = i; break; }
            }
            return result;
        }

        public int GetAnimationIndex(string animationName)
        {
            int result = -1;
            for (int i = 0; i < myAnimations.Count; i++)
            {
                if (myAnimations[i].myName == animationName) { result = i; break; }
            }
            return result;
        }
        #endregion

        #region Transform Methods
        /// <summary>
        /// Samples each bone's baked bone keyframes at a fractional frame time: the integer part
        /// picks the keyframe and the fraction blends toward the next, and past the last keyframe
        /// both indices clamp to it. With 10 keyframes, time 2.25 blends frame 2 into frame 3 by
        /// 0.25, while time 12 uses frame 9 alone.
        /// </summary>
        public Matrix[] GetBoneTransforms(float time)
        {
            Matrix[] result = new Matrix[myBones.Count];

            switch (myModelType)
            {
                case enModelType.Skinned:
                    for (int iBone = 0; iBone < myBones.Count; iBone++)
                    {
                        int kfPreIndex = (int)Math.Floor(time);
                        int kfPostIndex = kfPreIndex + 1;
                        // Clamping both indices to the last frame makes the blend factor
                        // irrelevant, since Lerp between two equal matrices returns that same
                        // matrix.
                        if (kfPreIndex >= myBones[iBone].myBoneKeyFrames.Count - 1)
                        {
                            kfPreIndex = myBones[iBone].myBoneKeyFrames.Count - 1;
                            kfPostIndex = kfPreIndex;
                        }
                        float interTime = time - kfPreIndex;

                        Matrix kfPre = myBones[iBone].myBoneKeyFrames[kfPreIndex];
                        Matrix kfPost = myBones[iBone].myBoneKeyFrames[kfPostIndex];
                        
                        // Matrix.Lerp blends element by element; the model scale is applied after
                        // the blended pose.
                        result[iBone] = Matrix.Lerp(kfPre, kfPost, interTime) * Matrix.CreateScale(myScale);
                    }
                    break;
                // Static models have no keyframes, so the result is one scale-only matrix
                // regardless of time.
                case enModelType.Static:
                    result = new Matrix[1];
                    result[0] = Matrix.Identity * Matrix.CreateScale(myScale);
                    break;
            }
            
            return result;
        }
        
        /// <summary>
        /// Same sampling as GetBoneTransforms, but over the skin keyframes, which carry the bind
        /// pose to the animated pose and are what the world transforms and rendering use.
        /// </summary>
        public Matrix[] GetSkinTransforms(float time)
        {
            Matrix[] result = new Matrix[myBones.Count];

            switch (myModelType)
            {
                case enModelType.Skinned:
                    result = new Matrix[myBones.Count];

                    for (int iBone = 0; iBone < myBones.Count; iBone++)
                    {
                        int kfPreIndex = (int)Math.Floor(time);
                        int kfPostIndex = kfPreIndex + 1;
                        if (kfPreIndex >= myBones[iBone].mySkinKeyFrames.Count - 1)
                        {
                            kfPreIndex = myBones[iBone].mySkinKeyFrames.Count - 1;
                            kfPostIndex = kfPreIndex;
                        }
                        float interTime = time - kfPreIndex;

                        Matrix kfPre = myBones[iBone].mySkinKeyFrames[kfPreIndex];
                        Matrix kfPost = myBones[iBone].mySkinKeyFrames[kfPostIndex];

                        result[iBone] = Matrix.Lerp(kfPre, kfPost, interTime) * Matrix.CreateScale(myScale);
                    }
                    break;
                case enModelType.Static:
                    result = new Matrix[1];
                    result[0] = Matrix.Identity * Matrix.CreateScale(myScale);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Samples skin matrices at the instance's two animation times and blends them by
        /// myInterpolationPos: 0 keeps the animTimeA pose, 1 gives the animTimeB pose, 0.5 lands
        /// halfway. Each result is then placed in world space through myPreRot and the instance's
        /// world matrix. For a static model the array holds one matrix.
        /// </summary>
        public Matrix[] GetWorldTransforms(clsModelInstance objModelInstance)
        {
            Matrix[] currTransform = GetSkinTransforms(objModelInstance.animTimeA);
            Matrix[] prevTransform = GetSkinTransforms(objModelInstance.animTimeB);

            for (int i = 0; i < currTransform.GetUpperBound(0) + 1; i++)
            {
                currTransform[i] = Matrix.Lerp(currTransform[i], prevTransform[i], objModelInstance.myInterpolationPos);
                // Row-vector order: the blended pose applies first, then the rotation fix, then
                // the instance's world matrix.
                currTransform[i] *= myPreRot * objModelInstance.WorldMatrix;
            }

            return currTransform;
        }
        #endregion

        #region Setup Methods
        /// <summary>
        /// Calculate Bone KeyFrame resultant Local matrix
        /// </summary>
        public void SetupBones()
        {
            // Frames are the outer loop and bones the inner one, so when a child is reached, its
            // parent's keyframe for the same frame must already exist; bones are expected to
            // appear after their parents in myBones for the parent lookup by list count to find
            // that frame.
            for (int iFrame = 0; iFrame < myFrameCount; iFrame++)
            {
                objGameScreen.Game.LoadingMessage = "Generating KeyFrame " + iFrame.ToString();

                for (int iBone = 0; iBone < myBones.Count; iBone++)
                {
                    clsBone objBone = myBones[iBone];

                    objBone.myID = iBone;
                    objBone.myParentID = GetBoneIndex(objBone.myParentName);

                    // Bind pose from the bone's rest rotation (in radians here, unlike
                    // RotationFix) and position; it is rebuilt every frame and then combined with
                    // the parent's, which gives the same result each time.
                    objBone.myBoneRootMatrix = Matrix.Identity * Matrix.CreateRotationX(objBone.myRotation.X) *
                                                                 Matrix.CreateRotationY(objBone.myRotation.Y) *
                                                                 Matrix.CreateRotationZ(objBone.myRotation.Z) *
                                                                 Matrix.CreateTranslation(objBone.myPosition);

                    // Uses the latest key at or before this frame and holds it until the next key,
                    // with no interpolation: with keys at frames 0 and 10, frame 5 uses the
                    // frame-0 key. When no such key exists, a new clsBoneAnimFrame is used
                    // instead.
                    clsBoneAnimFrame position = objBone.myPositionKeys.FindLast(d => d.myTime <= iFrame);
                    if (position == null) position = new clsBoneAnimFrame();

                    clsBoneAnimFrame rotation = objBone.myRotationKeys.FindLast(d => d.myTime <= iFrame);
                    if (rotation == null) rotation = new clsBoneAnimFrame();

                    Matrix keyFrameLocal = Matrix.Identity * Matrix.CreateRotationX(rotation.myOffSet.X) *
                                                             Matrix.CreateRotationY(rotation.myOffSet.Y) *
                                                             Matrix.CreateRotationZ(rotation.myOffSet.Z) *
                                                             Matrix.CreateTranslation(position.myOffSet);
                    
                    // Keyframe lists are only appended to, so starting from empty each bone ends
                    // with myFrameCount entries; the newest entry is at Count - 1, which the
                    // parent lookup below matches to the same frame in the parent's list.
                    objBone.myBoneKeyFrames.Add(keyFrameLocal * objBone.myBoneRootMatrix);

                    if (objBone.myParentID != -1)
                    {
                        // Chaining the parent's accumulated matrices moves both the bind pose and
                        // the animated pose into model space.
                        objBone.myBoneRootMatrix *= myBones[objBone.myParentID].myBoneRootMatrix;
                        objBone.myBoneKeyFrames[objBone.myBoneKeyFrames.Count - 1] *=
                            myBones[objBone.myParentID].myBoneKeyFrames[objBone.myBoneKeyFrames.Count - 1];
                    }

                    // Origin of the bone in model space, used as the seed of its bounding box.
                    objBone.myBoneRootPosition = Vector3.Transform(Vector3.Zero, objBone.myBoneRootMatrix);

                    // Inverse bind pose times animated pose carries a model-space vertex at rest
                    // to where the bone has moved it; when the animated pose equals the bind pose
                    // this gives identity.
                    objBone.mySkinKeyFrames.Add(Matrix.Identity * Matrix.Invert(objBone.myBoneRootMatrix) 
                                                * objBone.myBoneKeyFrames[objBone.myBoneKeyFrames.Count - 1]);

                    // Boxes start 0.01 around the bone origin, so a bone with no vertices still
                    // has nonzero size. They then grow to cover every flattened vertex whose
                    // boneIndex equals this bone's ID, in bind-pose model space.
                    Vector3 min = objBone.myBoneRootPosition;
                    Vector3 max = objBone.myBoneRootPosition;
                    min.X -= 0.01f; min.Y -= 0.01f; min.Z -= 0.01f;
                    max.X += 0.01f; max.Y += 0.01f; max.Z += 0.01f;

                    for (int iMesh = 0; iMesh < myMeshes.Count; iMesh++)
                    {
                        for (int iVertex = 0; iVertex < myMeshes[iMesh].Vertices.Count; iVertex++)
                        {
                            if (objBone.myID == myMeshes[iMesh].Vertices[iVertex].boneIndex)
                            {
                                if (myMeshes[iMesh].Vertices[iVertex].position.X < min.X) min.X = myMeshes[iMesh].Vertices[iVertex].position.X;
                                if (myMeshes[iMesh].Vertices[iVertex].position.Y < min.Y) min.Y = myMeshes[iMesh].Vertices[iVertex].position.Y;
                                if (myMeshes[iMesh].Vertices[iVertex].position.Z < min.Z) min.Z = myMeshes[iMesh].Vertices[iVertex].position.Z;
                                if (myMeshes[iMesh].Vertices[iVertex].position.X > max.X) max.X = myMeshes[iMesh].Vertices[iVertex].position.X;
                                if (myMeshes[iMesh].Vertices[iVertex].position.Y > max.Y) max.Y = myMeshes[iMesh].Vertices[iVertex].position.Y;
                                if (myMeshes[iMesh].Vertices[iVertex].position.Z > max.Z) max.Z = myMeshes[iMesh].Vertices[iVertex].position.Z;
                            }
                        }
                    }

                    objBone.myBoundingBox.Min = min;
                    objBone.myBoundingBox.Max = max;

                    myBones[iBone] = objBone;
                }
            }
            
            // Keys are cleared once all frames are baked; a second call would bake frames from
            // empty key lists and append them after the first set.
            for (int iBone = 0; iBone < myBones.Count; iBone++)
            {
                myBones[iBone].myPositionKeys.Clear();
                myBones[iBone].myRotationKeys.Clear();
            }
        }
        #endregion

        #region Render Helpers
        /// <summary>
        /// Kill unwanted data, prepare normals and generate bounding box
        /// </summary>
        public void CreateModel()
        {
            // Previously created GPU buffers are dropped from the lists, so CreateBuffers has to
            // run again afterwards.
            VertexBuffers = new List<VertexBuffer>();
            IndexBuffers = new List<IndexBuffer>();

            for (int iMesh = 0; iMesh < myMeshes.Count; iMesh++)
            {
                clsMesh objMesh = myMeshes[iMesh];
                
                // Vertices is cleared before refilling, but the source lists are cleared at the
                // end of each mesh, so this conversion is meant to run once per load.
                objMesh.Vertices.Clear();
                for (int v = 0; v < objMesh.myVertices.Count; v++)
                {
                    stVertexFormat vData = new stVertexFormat();
                    vData.position = objMesh.myVertices[v].myPosition;
                    vData.texturecoord = objMesh.myVertices[v].myTexCoord;
                    vData.normal = Vector3.Transform(objMesh.myVertices[v].myNormal, Matrix.CreateRotationZ(MathHelper.ToRadians(0)));
                    vData.boneIndex = objMesh.myVertices[v].myBoneIndex;
                    objMesh.Vertices.Add(vData);
                }

                objMesh.Indices.Clear();
                // Each triangle's corners go in Z, Y, X order, reversing the winding relative to
                // X, Y, Z. The cast to a 16-bit short matches the SixteenBits index buffers, so
                // vertex indices above 32767 do not fit.
                for (int i = 0; i < objMesh.myTriangles.Count; i++)
                {
                    clsTriangle objTri = objMesh.myTriangles[i];
                    objMesh.Indices.Add((short)objTri.myVertexIndices.Z);
                    objMesh.Indices.Add((short)objTri.myVertexIndices.Y);
                    objMesh.Indices.Add((short)objTri.myVertexIndices.X);
                }

                // The box is seeded from the first source vertex, so each mesh needs at least one
                // vertex here.
                Vector3 min = objMesh.myVertices[0].myPosition;
                Vector3 max = objMesh.myVertices[0].myPosition;
                for (int i = 0; i < objMesh.Vertices.Count; i++)
                {
                    if (objMesh.myVertices[i].myPosition.X < min.X) min.X = objMesh.myVertices[i].myPosition.X;
                    if (objMesh.myVertices[i].myPosition.Y < min.Y) min.Y = objMesh.myVertices[i].myPosition.Y;
                    if (objMesh.myVertices[i].myPosition.Z < min.Z) min.Z = objMesh.myVertices[i].myPosition.Z;
                    if (objMesh.myVertices[i].myPosition.X > max.X) max.X = objMesh.myVertices[i].myPosition.X;
                    if (objMesh.myVertices[i].myPosition.Y > max.Y) max.Y = objMesh.myVertices[i].myPosition.Y;
                    if (objMesh.myVertices[i].myPosition.Z > max.Z) max.Z = objMesh.myVertices[i].myPosition.Z;
                }
                objMesh.myBoundingBox.Max = max;
                objMesh.myBoundingBox.Min = min;

                // Only the flattened lists remain after this; the bone bounds and the GPU buffers
                // are built from Vertices and Indices.
                objMesh.myVertices.Clear();
                objMesh.myNormals.Clear();
                objMesh.myTriangles.Clear();

                myMeshes[iMesh] = objMesh;
            }
        }

        /// <summary>
        /// Create vertex and index buffer for each mesh
        /// </summary>
        public void CreateBuffers()
        {
            // Builds one vertex buffer and one 16-bit index buffer per mesh in myMeshes order,
            // matching the meshIndex used by RenderGeometry.
            VertexBuffers = new List<VertexBuffer>();
            IndexBuffers = new List<IndexBuffer>();

            for (int iMesh = 0; iMesh < myMeshes.Count; iMesh++)
            {
                #region Prep Buffers
                // Create Vertex Buffer
                clsMesh objMesh = myMeshes[iMesh];

                VertexDeclaration objVertexDecl = new VertexDeclaration(stVertexFormat.VertexElements);

                VertexBuffer objVB;
                objVB = new VertexBuffer(objGameScreen.Game.GraphicsDevice, objVertexDecl, objMesh.Vertices.Count, BufferUsage.None);
                objVB.SetData<stVertexFormat>(objMesh.Vertices.ToArray());

                IndexBuffer objIB = new IndexBuffer(objGameScreen.Game.GraphicsDevice, IndexElementSize.SixteenBits, objMesh.Indices.Count, BufferUsage.None);
                objIB.SetData<short>(objMesh.Indices.ToArray());

                // The buffer and the declaration are both passed by reference, so the buffer
                // stored below is whatever objVB holds after tangents are added.
                Tangents.CalculateTangents(objIB, ref objVB, ref objVertexDecl, true, true, 0);

                VertexBuffers.Add(objVB);
                IndexBuffers.Add(objIB);
                #endregion
            }
        }

        /// <summary>
        /// Create vertex declaration
        /// </summary>
        public void SetVertexDeclaration()
        {
            // Sets the device's vertex declaration from stVertexFormat for the draw calls that
            // follow.
            objGameScreen.Game.GraphicsDevice.VertexDeclaration = new VertexDeclaration(stVertexFormat.VertexElements);
        }

        /// <summary>
        /// Update bounding boxes of the bones or meshes
        /// </summary>
        public void UpdateBoundingBoxes(Matrix[] mtxArray)
        {
            // For skinned models the array must hold at least one matrix per bone; static models
            // read only element 0 and apply it to every mesh box.
            if (myModelType == enModelType.Skinned)
            {
                for (int iBone = 0; iBone < myBones.Count; iBone++)
                {
                    myBones[iBone].myBoundingBox.Transforms = mtxArray[iBone];
                }
            }

            if (myModelType == enModelType.Static)
            {
                for (int iMesh = 0; iMesh < myMeshes.Count; iMesh++)
                {
                    myMeshes[iMesh].myBoundingBox.Transforms = mtxArray[0];
                }
            }
        }
        #endregion

        #region Standard Effect Render Methods
        /// <summary>
        /// Pushes the camera matrices, the pose and the chosen texture set into the scene's model
        /// effect, then draws one mesh. Skinned models send the whole myWorldTransforms array as
        /// bones; static models send only its first entry as the world matrix. CommitChanges
        /// follows the parameter writes so the draw sees them.
        /// </summary>
        public void Render(clsScene scene, clsModelInstance model, clsCamera3D camera, int meshIndex, int textureSetIndex)
        {
            scene.Models_View = camera.View;
            scene.Models_Projection = camera.Projection;
            scene.Models_WVP = model.WorldMatrix * camera.View * camera.Projection;

            if (myModelType == enModelType.Skinned)
            {
                scene.Models_Bones = model.myWorldTransforms;
            }
            if (myModelType == enModelType.Static)
            {
                scene.Models_World = model.myWorldTransforms[0];
            }

            scene.Models_TextureDiffuse = model.myTextures[textureSetIndex].myDiffuse;
            scene.Models_TextureNormal = model.myTextures[textureSetIndex].myBump;
            scene.Models_TextureSpecular = model.myTextures[textureSetIndex].mySpecular;
            scene.Models_TextureGlow = model.myTextures[textureSetIndex].myGlow;
            scene.Models_TextureReflect = model.myTextures[textureSetIndex].myReflect;

            scene.effect_Models.CommitChanges();
            RenderGeometry(meshIndex);
        }

        /// <summary>
        /// Render the mesh indices
        /// </summary>
        public void RenderGeometry(int meshIndex)
        {
            clsMesh objMesh = myMeshes[meshIndex];

            objGameScreen.Game.GraphicsDevice.Vertices[0].SetSource(VertexBuffers[meshIndex], 0, stVertexFormat.SizeInBytes);
            objGameScreen.Game.GraphicsDevice.Indices = IndexBuffers[meshIndex];
            // Draws all of the mesh's vertices as a triangle list, with one primitive per three
            // indices: 36 indices give 12 triangles.
            objGameScreen.Game.GraphicsDevice.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, objMesh.Vertices.Count, 0, objMesh.Indices.Count / 3);
        }
        #endregion
    }
}
