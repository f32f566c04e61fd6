/*
 * Adds a life value and a speed value to the static sprite for 2D particles. Both are plain stored
 * floats with no range checks or updates of their own, so what they mean comes from the code that
 * reads and changes them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Sprites;

namespace AnarchyEngine.Core.Particles
{
    /// <summary>
    /// Both constructors only run the matching base constructor, so Life and Speed start at zero.
    /// </summary>
    public class clsParticle2D : clsSpriteStatic, iParticle2D
    {
        #region Veriables

        /// <summary>
        /// Protected, so derived particle types can change life and speed directly without going
        /// through the properties.
        /// </summary>
        protected float myLife;
        protected float mySpeed;

        #endregion

        #region Properties

        /// <summary>
        /// Gets/Sets the Particle Life
        /// </summary>
        public float Life
        {
            get { return myLife; }

            set { myLife = value; }
        }

        /// <summary>
        /// Gets/Sets the Particle Speed
        /// </summary>
        public float Speed
        {
            get { return mySpeed; }

            set { mySpeed = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public clsParticle2D(clsObjectBaseManager objectManager, string objectID) : base(objectManager, objectID)
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        public clsParticle2D()
        {

        }
        #endregion
    }
}
