using System;
using System.Collections.Generic;

using AnarchyEngine;

namespace AnarchyEngine.Core.ObjectModel
{
    /// <summary>
    /// Base of an object manager
    /// </summary>
    public abstract class clsObjectBaseManager : clsObjectBase, iObjectBaseManager
    {
        #region AnarchyEngine Variables

        protected Dictionary<string, clsObjectBase> myObjects = new Dictionary<string, clsObjectBase>();

        protected Type myType = typeof(clsObjectBase);

        #endregion

        #region AnarchyEngine Methods

        // Add an object of the specified type by key
        public virtual void Add(string objectKey, Type objectType, object[] objectParameters)
        {
            // Only the manager's type or a subclass of it is accepted; derived managers narrow
            // this by changing myType.
            if (objectType.Equals(myType) || objectType.IsSubclassOf(myType))
            {
                try
                {
                    // The created type needs a (manager, key, ...) constructor that takes
                    // Parameters. A duplicate key throws from Dictionary.Add and is rewrapped below.
                    myObjects.Add(objectKey, (clsObjectBase)Activator.CreateInstance(objectType, Parameters(objectKey, objectParameters)));
                }
                catch (Exception error)
                {
                    // The inner exception message is preferred because Activator wraps constructor
                    // failures.
                    throw new Exception("Parameter Error : " + (error.InnerException != null ? error.InnerException.Message : error.Message));
                }
            }
            else
            {
                throw (new Exception("Parameter <objectType> [" + objectType.ToString() + "] is not of type / a sublass of type [" + myType.ToString()+ "]"));
            }
        }

        // Remove the object by key
        public void Remove(string objectKey)
        {
            if (myObjects.ContainsKey(objectKey))
            {
                myObjects.Remove(objectKey);
            }
        }

        // Removes all objects
        public void Clear()
        {
            myObjects.Clear();
        } 

        // Return an object by key as clsObjectBase
        public virtual clsObjectBase Object(string objectKey)
        {
            // Missing keys throw rather than returning null, while Remove silently ignores them.
            if (!myObjects.ContainsKey(objectKey))
                throw new Exception("Parameter <objectKey> [" + objectKey + "] : The specified object does not exist");

            return myObjects[objectKey];
        }

        // Return an array of all object keys
        public string[] Objects()
        {
            // An empty manager returns null rather than an empty array, so callers must check for
            // null.
            if (myObjects.Count == 0)
                return null;
       
            string[] objectArray = new string[myObjects.Count];
            int i = 0;
            foreach (KeyValuePair<string, clsObjectBase> obj in myObjects)
            {
                objectArray[i] = obj.Key;
                i++;
            }

            return objectArray;
        }

        // Creates the default parameter list for created objects
        private object[] Parameters(string objectKey, object[] inParams)
        {
            if (inParams == null)
            {
                // The first two constructor arguments are always this manager and the key,
                // matching the (manager, id) constructors.
                return new object[] { this, objectKey };
            }

            // The total length is 2 plus the count of extra items, for example 3 extras give 5.
            object[] outParams = new object[2 + inParams.GetUpperBound(0) + 1];
            
            outParams[0] = this;
            outParams[1] = objectKey;
            
            for (int i = 0; i <= inParams.GetUpperBound(0); i++)
            {
                outParams[i + 2] = inParams[i];
            }

            return outParams;
        }

        #endregion

        #region Constructor

        public clsObjectBaseManager()
            : base()
        {

        }

        public clsObjectBaseManager(clsObjectBaseManager objectManager, string objectID)
            : base(objectManager, objectID)
        {

        }

        #endregion

    }
}
