/*
 * Manages components by key and gives each newly added component the game screen this manager
 * holds at that moment. Objects must derive from clsObjectComponent; the base Add enforces this
 * through myType.
 */
using System;

using AnarchyEngine;
using AnarchyEngine.Core.GameScreen;

namespace AnarchyEngine.Core.ObjectModel
{
    public class clsObjectComponentManager : clsObjectBaseManager, iObjectComponentManager
    {
        #region AnarchyEngine Variables

        protected clsGameScreenBase objGameScreen;

        #endregion

        #region AnarchyEngine Properties

        public clsGameScreenBase GameScreen
        {
            // Changing the screen later does not reach components that were already added; they
            // keep the screen they were given on Add.
            get { return objGameScreen; }
            set { objGameScreen = value; }
        }

        #endregion

        #region AnarchyEngine Methods

        public override void Add(string objectKey, Type objectType, object[] objectParameters)
        {
            // Creation and the type check happen in the base Add. The new object is then fetched
            // by key, so a failed Add throws before the screen is assigned.
            base.Add(objectKey, objectType, objectParameters);

            ((clsObjectComponent)this.Object(objectKey)).GameScreen = objGameScreen;
        }

        public new clsObjectComponent Object(string objectKey)
        {
            return ((clsObjectComponent)base.Object(objectKey));
        }

        #endregion

        #region Constructor

        public clsObjectComponentManager()
            : base()
        {
            // Both constructors narrow the accepted type after the base constructor has set its
            // own default.
            myType = typeof(clsObjectComponent);
        }

        public clsObjectComponentManager(clsObjectBaseManager objectManager, string objectID)
            : base(objectManager, objectID)
        {
            myType = typeof(clsObjectComponent);
        }

        #endregion

    }
}
