/*
 * Radial blur post-process that loads its own shader and picks that shader's PostProcess
 * technique; anything else it does is inherited from clsPostProcess.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Helpers;

namespace AnarchyEngine.Core.PostProcess
{
    public class clsPostProcess_RadialBlur : clsPostProcess, iPostProcess_RadialBlur
	{
        #region Methods
        /// <summary>
        /// Loads from a fixed content path whatever resourceID is passed, then sets the technique
        /// that drawing will use.
        /// </summary>
        public override void LoadContent(string resourceID)
        {
            myEffect = objGameScreen.Content.Load<Effect>(@"Core\Shaders\Post\RadialBlur");
            myEffect.CurrentTechnique = myEffect.Techniques["PostProcess"];
        }
        #endregion
        #region Constructors
        public clsPostProcess_RadialBlur(clsObjectBaseManager objectManager, string objectID) : base(objectManager, objectID)
        { }
        public clsPostProcess_RadialBlur() { }
        #endregion
    }
}
