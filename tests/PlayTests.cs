using AnarchyEngine.Core.GameScreen;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Nebulon.Tests
{
    public class PlayTests
    {
        [Fact]
        public void StartPausesPlayAndResumesIt()
        {
            Script script = new Script();
            bool paused = false;
            script.Press("START", Buttons.Start).Press("CONTROLS", Buttons.Y).Press("TITLE", Buttons.A)
                .Press("PLAY", Buttons.Start)
                .Then(() => paused = script.Game.GameScreens.Object("PLAY").State == enGameScreenState.Paused, Buttons.Start)
                .Then(() => script.Active("PLAY"));

            Assert.True(script.Run(20000));
            Assert.True(paused);
        }
    }
}
