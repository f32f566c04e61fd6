/*
 * Drives the whole game through scripted button presses to check that finished games become high
 * scores, that the best one is written to hiscore.dat, and that a later run reads it back. Saves
 * go to a fresh temporary directory, and trial mode is off only for the duration of the test.
 */
using System;
using System.IO;
using AnarchyEngine.Core.HighScores;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Nebulon.Tests
{
    public class HighScoreTests
    {
        /// <summary>
        /// Plays one game from START: picks the scheme on CONTROLS, starts from TITLE, holds the
        /// given buttons (turning and firing) for a while, then leaves with Back, back to TITLE.
        /// </summary>
        private static Script PlayOneGame(Buttons scheme, Buttons play)
        {
            // Each step waits for the named screen before pressing; the final check passes once
            // TITLE is active again.
            Script script = new Script();
            script.Press("START", Buttons.Start).Press("CONTROLS", scheme).Press("TITLE", Buttons.A)
                .Press("PLAY", play, 1500)
                .Press("PLAY", Buttons.Back)
                .Then(() => script.Active("TITLE"));
            Assert.True(script.Run(30000));
            return script;
        }

        [Fact]
        public void FinishedGamesAreRecordedAndReadBackInTheNextRun()
        {
            // A unique directory per run keeps earlier saves from leaking into the scores; the
            // file is later found by searching beneath it.
            string saves = Path.Combine(Path.GetTempPath(), "nebulon-saves-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", saves);
            Guide.SetTrialModeForTest(false);
            try
            {
                // Y picks the trigger scheme and X the dual-stick one, so there is one game of
                // each.
                PlayOneGame(Buttons.Y, Buttons.RightTrigger | Buttons.LeftThumbstickRight);
                Script dualStick = PlayOneGame(Buttons.X, Buttons.RightThumbstickRight | Buttons.LeftThumbstickUp);

                Highscore[] scores = new Highscore[50];
                dualStick.Game.myHighScoreComponent.GetHighscores(scores, PlayerIndex.One);
                // The two games are told apart by their message prefixes; the trigger game must
                // also carry the user's name.
                Assert.NotNull(Array.Find(scores, h => h != null && h.Message.StartsWith("C|") && h.Gamer == Environment.UserName));
                Assert.NotNull(Array.Find(scores, h => h != null && h.Message.StartsWith("D|")));
                Highscore best = scores[0];
                Assert.True(best.Score > 0);

                string[] saved = File.ReadAllLines(Directory.GetFiles(saves, "hiscore.dat", SearchOption.AllDirectories)[0]);
                // Only the best score is saved, as three lines: name, message without its
                // two-character prefix, and score.
                Assert.Equal(new[] { Environment.UserName, best.Message.Substring(2), best.Score.ToString() }, saved);

                // a second run of the program
                Script second = new Script();
                // A new Script starts a fresh game, which must load the saved best by the time
                // TITLE appears.
                second.Press("START", Buttons.Start).Press("CONTROLS", Buttons.Y).Then(() => second.Active("TITLE"));
                Assert.True(second.Run(20000));
                Assert.Equal(best.Score, HighScoreManager.CurrentHiScore.score);
                Assert.Equal(Environment.UserName, HighScoreManager.CurrentHiScore.gamerTag);
                Highscore[] all = new Highscore[50];
                second.Game.myHighScoreComponent.GetHighscores(all);
                Assert.Equal(best.Score, all[0].Score);
                // Only the two recorded games exist, so the third slot is empty.
                Assert.Null(all[2]);

                // a damaged file gives the empty default
                File.WriteAllText(Directory.GetFiles(saves, "hiscore.dat", SearchOption.AllDirectories)[0], "someone\nAce\nnot a number\n");
                // The third line does not parse as a number, so loading falls back to an empty tag
                // and a zero score.
                HighScoreManager.LoadHighScore(second.Game);
                Assert.Equal("", HighScoreManager.CurrentHiScore.gamerTag);
                Assert.Equal(0, HighScoreManager.CurrentHiScore.score);
            }
            finally
            {
                // Trial mode is restored to true, which the other tests rely on to reach PROMO and
                // the marketplace.
                Guide.SetTrialModeForTest(true);
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            }
        }
    }
}
