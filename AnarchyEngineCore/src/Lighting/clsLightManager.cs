/*
 * Specialises the generic 3D object manager for lights. Each constructor sets myType to clsLight,
 * and Object returns the base lookup cast to clsLight, so callers can read light properties
 * without casting.
 */
#region Using Directives

using Microsoft.Xna.Framework.Graphics;
using System;
using AnarchyEngine.Core.ObjectModel;

#endregion

namespace AnarchyEngine.Core.Lighting
{
    /// <summary>
    /// Light Manager Class
    /// </summary>
    public class clsLightManager : clsObject3DManager, iLightManager
    {
        /// <summary>
        /// The new keyword hides the base method rather than overriding it, so code that holds this
        /// manager as a clsObject3DManager still calls the base version and gets the uncast result.
        /// </summary>
        public new clsLight Object(string objectKey)
        {
            return (clsLight)base.Object(objectKey);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="objectManager"></param>
        /// <param name="objectID"></param>
        public clsLightManager(clsObjectBaseManager objectManager, string objectID) : base(objectManager, objectID)
        {
            this.myType = typeof(clsLight);
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public clsLightManager()
        {
            this.myType = typeof(clsLight);
        }
    }
}
