/*
 * Specialises the generic component manager for resources. Both constructors set myType to
 * clsObjectResource, and Object casts the base lookup result to that type.
 */
#region Using Directives

#endregion

namespace AnarchyEngine.Core.ObjectModel
{
    public class clsObjectResourceManager : clsObjectComponentManager, iObjectResourceManager
    {
        public new clsObjectResource Object(string objectKey)
        {
            return (clsObjectResource)base.Object(objectKey);
        }

        public clsObjectResourceManager(clsObjectBaseManager objectManager, string objectID) : base(objectManager, objectID) 
        {
            this.myType = typeof(clsObjectResource);
        }
        public clsObjectResourceManager()
        {
            this.myType = typeof(clsObjectResource);
        }
    }
}
