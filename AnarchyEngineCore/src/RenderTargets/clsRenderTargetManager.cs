/*
 * Stores render targets by key in the component manager and initialises each one as soon as it is
 * added.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.ObjectModel;

namespace AnarchyEngine.Core.RenderTargets
{
    public class clsRenderTargetManager : clsObjectComponentManager, iRenderTargetManager
    {
        public override void Add(String objectKey, Type objectType, Object[] objectParameters)
        {
            // The base Add must run first so that the lookup below finds the new entry before
            // Initialise is called on it.
            base.Add(objectKey, objectType, objectParameters);
            this.Object(objectKey).Initialise();
        }

        /// <summary>
        /// The cast throws if the entry under that key is not a clsRenderTarget.
        /// </summary>
        public new clsRenderTarget Object(String objectKey)
        {
            return (clsRenderTarget)base.Object(objectKey);
        }

        public clsRenderTargetManager(clsObjectBaseManager objectManager, String objectID)
            : base(objectManager, objectID)
        {
            // Both constructors set myType to clsRenderTarget for the base manager.
            this.myType = typeof(clsRenderTarget);
        }

        public clsRenderTargetManager()
        {
            this.myType = typeof(clsRenderTarget);
        }
    }
}
