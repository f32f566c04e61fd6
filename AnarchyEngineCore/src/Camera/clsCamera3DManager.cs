/*
 * Specialises the generic 3D object manager for cameras: both constructors set myType to
 * clsCamera3D, and Object returns the base lookup cast to clsCamera3D.
 */
#region Using Directives

using AnarchyEngine.Core.ObjectModel;

#endregion

namespace AnarchyEngine.Core.Camera
{
    public class clsCamera3DManager : clsObject3DManager, iCamera3DManager
    {
        public new clsCamera3D Object(string objectKey)
        {
            return (clsCamera3D)base.Object(objectKey);
        }

        public clsCamera3DManager(clsObjectBaseManager objectManager, string objectID) : base(objectManager, objectID) 
        {
            this.myType = typeof(clsCamera3D);
        }
        public clsCamera3DManager()
        {
            this.myType = typeof(clsCamera3D);
        }
    }
}
