/*
 * Chains post-process effects in the order that Objects() returns, and Add treats that order as
 * ending with the newest key. Add loads and initialises each new effect and links its input to
 * either the manager's InPut target or the previous effect's OutPut. SetParameters and Apply walk
 * the same key order, and OutPut gives the last effect's result. InPut must be set before the
 * first Add, because the first effect copies it at that moment.
 */
#region Using Directives

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AnarchyEngine.Core.RenderTargets;
using AnarchyEngine.Core.ObjectModel;
using System;

#endregion

namespace AnarchyEngine.Core.PostProcess
{
    public class clsPostProcessManager : clsObjectResourceManager, iPostProcessManager
    {
        protected clsRenderTarget myInPut;
        public clsRenderTarget InPut
        {
            set { this.myInPut = value; }
        }
        public clsRenderTarget OutPut
        {
            get {
                // With no effects, the input target passes straight through as the output.
                if (this.myObjects.Count == 0) return this.myInPut;
                string[] objectKeys = this.Objects();
                return Object(objectKeys[objectKeys.GetUpperBound(0)]).OutPut;
            }
        }
        public void SetParameters(GameTime gameTime)
        {
            if (this.myObjects.Count == 0) return;
            string[] objectKeys = this.Objects(); ;
            for(int i = 0; i <= objectKeys.GetUpperBound(0); i++)
            {
                Object(objectKeys[i]).SetParameters(gameTime);
            }
        }
        public void Apply()
        {
            if (this.myObjects.Count == 0) return;
            string[] objectKeys = this.Objects(); ;
            for (int i = 0; i <= objectKeys.GetUpperBound(0); i++)
            {
                Object(objectKeys[i]).Apply();
            }
        }
        public override void Add(string objectKey, Type objectType, object[] objectParameters)
        {
            base.Add(objectKey, objectType, objectParameters);
            // GameScreen must be set before LoadContent, because loading reads Content through
            // objGameScreen, as clsPostProcess_Refract does.
            Object(objectKey).GameScreen = this.objGameScreen;
            Object(objectKey).LoadContent(null);
            Object(objectKey).Initialise();
            // A count of 1 means this is the first effect, so it reads from the manager's input.
            // Later effects read the previous key's output. Each link is made only here, when the
            // effect is added.
            if (this.myObjects.Count == 1)
            {
                Object(objectKey).InPut = this.myInPut;
            }
            else
            {
                string[] objectKeys = this.Objects();
                Object(objectKeys[objectKeys.GetUpperBound(0)]).InPut = Object(objectKeys[objectKeys.GetUpperBound(0) - 1]).OutPut;
            }
        }
        public new clsPostProcess Object(string objectKey)
        {
            return (clsPostProcess)base.Object(objectKey);
        }

        public clsPostProcessManager(clsObjectBaseManager objectManager, string objectID) : base(objectManager, objectID) 
        {
            this.myType = typeof(clsPostProcess);
        }
        public clsPostProcessManager()
        {
            this.myType = typeof(clsPostProcess);
        }
    }
}
