/*
 * Restricts a component manager to clsObject2D and its subclasses by setting myType, which the
 * base Add checks. Looked-up objects are returned already cast to clsObject2D.
 */
using System;

using AnarchyEngine;

namespace AnarchyEngine.Core.ObjectModel
{
    public class clsObject2DManager : ObjectModel.clsObjectComponentManager, iObject2DManager
    {
        /// <summary>
        /// Hides the base lookup, so only a reference typed as this manager gets the clsObject2D
        /// result.
        /// </summary>
        public new clsObject2D Object(string objectKey)
        {
            return ((clsObject2D)base.Object(objectKey));
        }

        public clsObject2DManager()
            : base()
        {
            myType = typeof(clsObject2D);
        }

        public clsObject2DManager(clsObjectBaseManager objectManager, string objectID)
            : base(objectManager, objectID)
        {
            myType = typeof(clsObject2D);
        }
    }
}
