/*
 * Defines a component that holds one loaded resource as an untyped object. Subclasses fill
 * myResource in LoadContent, and Resource returns it, or null until a subclass assigns it.
 */
using AnarchyEngine;

namespace AnarchyEngine.Core.ObjectModel
{
    public abstract class clsObjectResource : clsObjectComponent, iObjectResource
    {
        #region AnarchyEngine Variables

        protected object myResource;

        #endregion

        #region AnarchyEngine Methods

        public abstract void LoadContent(string resourceID);

        #endregion

        #region AnarchyEngine Properties

        /// <summary>
        /// Virtual, so subclasses can override it; subclasses can also hide it with a typed
        /// property.
        /// </summary>
        public virtual object Resource
        {
            get { return myResource; }
        }

        #endregion

        #region Constructor

        public clsObjectResource()
            : base()
        {

        }

        public clsObjectResource(clsObjectBaseManager objectManager, string objectID)
            : base(objectManager, objectID)
        {

        }

        #endregion

    }
}
