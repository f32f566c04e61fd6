/*
 * Walks the menus with scripted pad presses: quitting from START, choosing the control scheme on
 * CONTROLS, paging through HELP, and buying from TITLE in trial mode. Each test chains Press and
 * Then steps on one Script and asserts that Run reached the final check within its frame limit.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Nebulon.GameScreens;
using Xunit;

namespace Nebulon.Tests
{
    public class MenuTests
    {
        [Fact]
        public void BackOnStartQuitsTheProgram()
        {
            // The final check never passes, so Run can only stop because the program exits;
            // finishing under the frame limit shows that it quit.
            Script script = new Script().Press("START", Buttons.Back).Then(() => false);

            Assert.False(script.Run(20000));
            Assert.True(script.Frame < 20000);
        }

        [Fact]
        public void ControlsPickTheSchemeAndTitleGoesBackToStart()
        {
            Script script = new Script();
            // Starting from Trigger means the later DualStick result can only come from pressing
            // X.
            clsNebulon.enControlScheme chosen = clsNebulon.enControlScheme.Trigger;
            // Down three times and A on TITLE leads back to START, where Y then picks the trigger
            // scheme, replacing the earlier choice.
            script.Press("START", Buttons.Start).Press("CONTROLS", Buttons.X)
                .Then(() => { chosen = script.Game.ControlScheme; return script.Active("TITLE"); })
                .Press("TITLE", Buttons.DPadDown).Press("TITLE", Buttons.DPadDown).Press("TITLE", Buttons.DPadDown)
                .Press("TITLE", Buttons.A)
                .Press("START", Buttons.Start).Press("CONTROLS", Buttons.Y)
                .Press("TITLE", Buttons.Back, 2)
                .Then(() => script.Active("START"));

            Assert.True(script.Run(20000));
            Assert.Equal(clsNebulon.enControlScheme.DualStick, chosen);
            Assert.Equal(clsNebulon.enControlScheme.Trigger, script.Game.ControlScheme);
        }

        [Fact]
        public void HelpPagesWrapAndBReturnsToTitle()
        {
            Script script = new Script();
            // currentScreen is private, so the page number is read through reflection.
            FieldInfo page = typeof(clsGameScreenHelp).GetField("currentScreen", BindingFlags.NonPublic | BindingFlags.Instance);
            int afterLeft = -1, afterRight = -1;
            script.Press("START", Buttons.Start).Press("CONTROLS", Buttons.Y)
                .Press("TITLE", Buttons.DPadDown).Press("TITLE", Buttons.DPadDown).Press("TITLE", Buttons.A)
                .Press("HELP", Buttons.LeftShoulder)
                .Then(() => { afterLeft = (int)page.GetValue(script.Game.GameScreens.Object("HELP")); return true; }, Buttons.RightShoulder)
                .Then(() => { afterRight = (int)page.GetValue(script.Game.GameScreens.Object("HELP")); return true; }, Buttons.B)
                .Then(() => script.Active("TITLE"));

            Assert.True(script.Run(20000));
            // LeftShoulder from the first page wraps to page 6, and RightShoulder from there wraps
            // to 0.
            Assert.Equal(6, afterLeft);
            Assert.Equal(0, afterRight);
        }

        [Fact]
        public void BuyingInTheTrialOnlyShowsTheMarketplace()
        {
            Script script = new Script();
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            // Console output is captured to see what the buy press writes; it is restored in
            // finally even if Run throws.
            Console.SetOut(output);
            try
            {
                // The presses after X still expect TITLE, so in the trial, buying leaves the
                // screen where it was.
                script.Press("START", Buttons.Start).Press("CONTROLS", Buttons.Y).Press("TITLE", Buttons.X)
                    .Press("TITLE", Buttons.DPadDown).Press("TITLE", Buttons.A)
                    .Then(() => script.Active("HISCORES"), Buttons.B)
                    .Then(() => script.Active("TITLE"));

                Assert.True(script.Run(20000));
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("ShowMarketplace", output.ToString());
        }
    }
}
