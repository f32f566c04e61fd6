/*
 * Runs the game frame by frame until the loading screen has gone and the start screen is active,
 * then checks that the start screen has the expected type and a fade value of 1.
 */
using System;
using AnarchyEngine.Core.GameScreen;
using Nebulon.GameScreens;
using Xunit;

namespace Nebulon.Tests
{
    public class StartTests
    {
        [Fact]
        public void ProgramShowsStartOnceLoadingHasFadedAway()
        {
            clsNebulon game = new clsNebulon();
            game.LoadingScreenType = typeof(clsGameScreenLoading);
            // The predicate is checked each frame; a null screen list counts as empty, so a run
            // with no screens yet does not throw.
            bool started = GameRunner.Run(game, 20000, frame =>
                Array.IndexOf(game.GameScreens.Objects() ?? new string[0], "LOADING") < 0 &&
                game.GameScreens.Object("START").State == enGameScreenState.Active);

            Assert.True(started);
            Assert.IsType<clsGameScreenStart>(game.GameScreens.Object("START"));
            // The check uses exact float equality, so the fade must end at exactly 1.
            Assert.Equal(1f, game.GameScreens.Object("START").Fade);
        }
    }
}
