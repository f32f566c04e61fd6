/*
 * Holds a named frame range and moves a playback position through it at a fixed step per update,
 * either wrapping or stopping at the end.
 */
using System;

namespace AnarchyEngine.Core.Models
{
    [Serializable]
    public class clsAnimationSequence
    {
        public string myName;
        public int myStart;
        public int myEnd;
        public float mySpeed;
        public bool myLooping;
        public float myPosition;
        public bool myRandomStart;
        public clsAnimationSequence()
        {
        }
        public clsAnimationSequence(string animName, int animStart, int animEnd, float animSpeed, bool animLooping, bool animRandomStart)
        {
            this.myName = animName;
            this.myStart = animStart;
            this.myEnd = animEnd;
            this.mySpeed = animSpeed;
            this.myLooping = animLooping;
            // Playback begins at the first frame of the range.
            this.myPosition = (float)animStart;
            this.myRandomStart = animRandomStart;
        }
        /// <summary>
        /// Adding the speed once per call makes it a per-update step; with start 0, end 10 and
        /// speed 3 the position runs 3, 6, 9, 12, then becomes 0 when looping or 10 when not.
        /// </summary>
        public void Update()
        {
            this.myPosition += this.mySpeed;
            if (this.myPosition > (float)this.myEnd)
            {
                if (this.myLooping)
                {
                    this.myPosition = (float)this.myStart;
                }
                else
                {
                    // Clamping to exactly myEnd is what lets AnimFinished's equality test succeed.
                    this.myPosition = (float)this.myEnd;
                }
            }
        }
        /// <summary>
        /// A looping sequence never reports finished.
        /// </summary>
        public bool AnimFinished()
        {
            return (!this.myLooping && (float)this.myEnd == this.myPosition);
        }
    }
}
