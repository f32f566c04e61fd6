using System;

namespace AnarchyEngine.Core.ObjectModel
{
    /// <summary>
    /// Provides a base class implementation for iObjectBase
    /// </summary>
    [Serializable]
    public abstract class clsObjectBase : iObjectBase
    {
        #region member variables
        /// <summary>
        /// Set only by the parameterised constructor; it stays null after the parameterless one.
        /// </summary>
        protected clsObjectBaseManager objManager;
        protected string myID;
        #endregion

        #region static methods
        // Returns a set of parameters to describe the requirements of the parameters for the constructor
        public static object[] Parameters()
        {
            return null;
        }
        // Returns a set of essential default parameters for the class to contruct successfully
        public static object[] Defaults()
        {
            return null;
        }
        #endregion

        #region Associations
        public clsObjectBaseManager Manager
        {
            get
            {
                return objManager;
            }
        }

        public string ID
        {
            get
            {
                return myID;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Empty hook for derived classes to override.
        /// </summary>
        public virtual void Initialise()
        {
        }
        #endregion

        #region constructors
        public clsObjectBase(clsObjectBaseManager objectManager, string objectID)
        {
            objManager = objectManager;
            myID = objectID;
        }

        public clsObjectBase()
        {
        }
        #endregion
    }
}
