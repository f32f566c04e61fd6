/*
 * Post-process pass that loads the scan-lines shader and, each frame after the base parameters are
 * set, feeds it a Timer value derived from total game time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using AnarchyEngine.Core.Textures;
using AnarchyEngine.Core.ObjectModel;

namespace AnarchyEngine.Core.PostProcess
{
    public class clsPostProcess_ScanLines : clsPostProcess, iPostProcess_ScanLines
    {
        #region Content Methods
        public override void LoadContent(string resourceID)
        {
            // resourceID is ignored; the effect path and the PostProcess technique are fixed.
            myEffect = objGameScreen.Content.Load<Effect>(@"Core\Shaders\Post\ScanLines");
            myEffect.CurrentTechnique = myEffect.Techniques["PostProcess"];
        }

        public override void SetParameters(GameTime gameTime)
        {
            base.SetParameters(gameTime);

            // The modulated time is offset by 5 before it is passed to Timer.
            myEffect.Parameters["Timer"].SetValue(Helpers.Modulator.ModulatePlus(gameTime.TotalGameTime.TotalSeconds, 1f) + 5f);
        }
        #endregion

        #region Constructors
        public clsPostProcess_ScanLines(clsObjectBaseManager objectManager, string objectID)
            : base(objectManager, objectID)
        {
        }

        public clsPostProcess_ScanLines() { ; }
        #endregion
    }
}
