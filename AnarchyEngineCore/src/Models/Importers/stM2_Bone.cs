using Microsoft.Xna.Framework;

namespace AnarchyEngine.Core.Models.Importers
{
    /// <summary>
    /// One M2 bone. The three animation blocks are fields, so their members can be assigned in
    /// place.
    /// </summary>
    public struct stM2_Bone
    {
        public uint BlockFIndex;
        public uint Flags;
        /// <summary>
        /// -1 marks a root bone.
        /// </summary>
        public short ParentBoneID;
        public ushort UnknownA;
        public uint UnknownB;
        public stM2_StandardAnimationBlock Translations;
        public stM2_StandardAnimationBlock Rotations;
        public stM2_StandardAnimationBlock Scaling;
        public Vector3 PivotPoint;
    }
}
