using System;
using AnarchyEngine.Core.Game;
using AnarchyEngine.Core.GameScreen;

namespace AnarchyEngine.Example
{
    /// <summary>
    /// The host: a game that opens one screen once its own content is loaded.
    /// </summary>
    public class clsExampleGame : clsGameBase
    {
        private Type myScreenType;

        protected override void LoadContent()
        {
            // The screen manager exists only after the base content is loaded.
            base.LoadContent();

            base.LoadScreen("EXAMPLE", myScreenType);
        }

        public clsExampleGame(Type screenType)
            : base()
        {
            myScreenType = screenType;

            // LoadScreen always adds a loading screen too. A bare 2D screen is the smallest one:
            // it never leaves Hidden by itself, so it is neither updated nor drawn until the
            // screen being loaded fades in, and then it fades out and is removed at once.
            LoadingScreenType = typeof(clsGameScreen2D);
        }
    }
}
