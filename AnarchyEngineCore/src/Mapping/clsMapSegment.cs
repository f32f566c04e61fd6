/*
 * Describes one map segment as a placed model instance. It records the wall type on its north and
 * west sides and its floor type, and keeps texture sets for the inner and outer face of each of
 * those walls and for the floor and ceiling.
 */
using AnarchyEngine;
using AnarchyEngine.Core.Scene;
using AnarchyEngine.Core.Collision;
using AnarchyEngine.Core.Camera;
using AnarchyEngine.Core.Textures;
using AnarchyEngine.Core.Models;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AnarchyEngine.Core.Mapping
{
    public class clsMapSegment : clsModelInstance
    {
        // Wall and Floor types for this segment
        public enMapSegmentWallType WallTypeNorth;
        public enMapSegmentWallType WallTypeWest;
        public enMapSegmentFloorType FloorType;

        // Inner wall North and West
        private stTextureSet TexturesInnerNorth;
        private stTextureSet TexturesOuterNorth;

        private stTextureSet TexturesInnerWest;
        private stTextureSet TexturesOuterWest;

        // Floor Texture
        private stTextureSet TexturesFloor;
        private stTextureSet TexturesCeiling;

        /// <summary>
        /// Overrides the base Render, so clsModelInstance's per-mesh drawing and its bounding box
        /// refresh do not run for a segment.
        /// </summary>
        public override void Render(clsCamera3D camera)
        {
            for (int i = 0; i < 3; i++)
            {

            }
        }
    }
}
