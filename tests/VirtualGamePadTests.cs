using System;
using AnarchyEngine.Core.GameScreen;
using Microsoft.Xna.Framework.Input;
using Nebulon.GameScreens;
using Xunit;

namespace Nebulon.Tests
{
    public class VirtualGamePadTests
    {
        [Fact]
        public void StartOnTheStandInControllerOpensControls()
        {
            using (clsNebulon game = new clsNebulon())
            {
                game.LoadingScreenType = typeof(clsGameScreenLoading);
                VirtualGamePad pad = new VirtualGamePad(game);
                game.Components.Add(pad);
                bool opened = GameRunner.Run(game, 1800, frame =>
                {
                    string[] screens = game.GameScreens.Objects() ?? new string[0];
                    if (Array.IndexOf(screens, "LOADING") < 0 && Array.IndexOf(screens, "START") >= 0 &&
                        game.GameScreens.Object("START").State == enGameScreenState.Active)
                        pad.Held = Buttons.Start;
                    return Array.IndexOf(screens, "CONTROLS") >= 0 &&
                        game.GameScreens.Object("CONTROLS").State == enGameScreenState.Active;
                });

                Assert.True(opened);
            }
        }
    }
}
