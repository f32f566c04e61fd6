/*
 * Specialises the generic object manager so that entries are looked up as clsObject3D.
 */
using System;
using AnarchyEngine.Core.GameScreen;

namespace AnarchyEngine.Core.ObjectModel
{
    public class clsObject3DManager : clsObjectBaseManager, iObject3DManager
    {
        /// <summary>
        /// The cast throws if the stored entry is not a clsObject3D.
        /// </summary>
        public new clsObject3D Object(String objectKey)
        {
            return (clsObject3D)base.Object(objectKey);
        }

        public clsObject3DManager(clsObjectBaseManager objectManager, String objectID)
            : base(objectManager, objectID)
        {
            // Both constructors set myType so the base manager works with the same object type.
            this.myType = typeof(clsObject3D);
        }

        public clsObject3DManager()
        {
            this.myType = typeof(clsObject3D);
        }
    }
}
