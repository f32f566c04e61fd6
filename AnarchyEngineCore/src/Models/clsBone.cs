/*
 * A plain serialisable record for one skeleton bone. It holds the bone's ID, parent ID and names,
 * its rest position and rotation, its animation key lists, its root transform, per-key bone and
 * skin matrices, and a bounding box. All fields are public and start empty, at zero or at
 * identity.
 */
#region Using Directives

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using AnarchyEngine.Core.Collision;

#endregion

namespace AnarchyEngine.Core.Models
{
    [Serializable()]
    public class clsBone
    {
        public int myID = -1;
        /// <summary>
        /// The value -1 marks a root bone, and clsSkeletonRenderer draws no parent line for it.
        /// </summary>
        public int myParentID = -1;
        public string myName = "";
        public string myParentName = "";
        public Vector3 myPosition = Vector3.Zero;
        public Vector3 myRotation = Vector3.Zero;
        public List<clsBoneAnimFrame> myPositionKeys = new List<clsBoneAnimFrame>();
        public List<clsBoneAnimFrame> myRotationKeys = new List<clsBoneAnimFrame>();
        public Vector3 myBoneRootPosition = Vector3.Zero;
        public Matrix myBoneRootMatrix = Matrix.Identity;
        public List<Matrix> myBoneKeyFrames = new List<Matrix>();
        public List<Matrix> mySkinKeyFrames = new List<Matrix>();
        public clsObjectOrientedBoundingBox myBoundingBox = new clsObjectOrientedBoundingBox();
    }
}
