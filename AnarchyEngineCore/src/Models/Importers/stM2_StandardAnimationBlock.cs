using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace AnarchyEngine.Core.Models.Importers
{
    /// <summary>
    /// One animated value of an M2 bone: the counts and file offsets of its interpolation ranges,
    /// time stamps and values, then the lists read from those offsets.
    /// </summary>
    public struct stM2_StandardAnimationBlock
    {
        public short InterpolationType;
        public short GlobalSequenceID;
        public uint nInterpolations;
        public uint ofsInterpolations;
        public uint nTimeStamps;
        public uint ofsTimeStamps;
        public uint nValues;
        public uint ofsValues;

        public List<Vector2> Interpolations;
        public List<int> TimeStamps;
        /// <summary>
        /// Translations, or rotations as Euler angles in radians.
        /// </summary>
        public List<Vector3> Values;
    }
}
