/*
 * Plays the game through scripted presses and reaches into the play screen's private fields by
 * reflection to set up situations: pausing, the score at which an egg and a queen make a king,
 * ending a game from the game-over screen, and immunity to enemy fire. Play starts a game in the
 * chosen scheme and runs each step one frame after the last, so the game updates between a change
 * and its check. Most theories run once for each control scheme.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Nebulon.GameScreens;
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

        /// <summary>
        /// Starts a game in the scheme that CONTROLS picks with the given button (Y trigger, X
        /// dual-stick), then runs the steps one frame apart on the play screen.
        /// </summary>
        private static void Play(Buttons scheme, params Action<object>[] steps)
        {
            Script script = new Script();
            script.Press("START", Buttons.Start).Press("CONTROLS", scheme).Press("TITLE", Buttons.A)
                .Then(() => script.Active("PLAY"));
            foreach (Action<object> step in steps)
                script.Then(() => { step(script.Game.GameScreens.Object("PLAY")); return true; });
            Assert.True(script.Run(30000));
        }

        /// <summary>
        /// The play screen's private field of that name.
        /// </summary>
        private static FieldInfo Field(object play, string name)
        {
            // Lookups return null for a missing name, so a renamed field fails the test at
            // GetValue or SetValue.
            return play.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        private static object Get(object play, string name)
        {
            return Field(play, name).GetValue(play);
        }

        private static void Set(object play, string name, object value)
        {
            Field(play, name).SetValue(play, value);
        }

        [Theory]
        [InlineData(Buttons.Y)]
        [InlineData(Buttons.X)]
        public void EggAndQueenMakeAKingAbove2500PointsInEitherOrder(Buttons scheme)
        {
            List<enEnemyType> at2000 = null, at3000 = null;
            Play(scheme,
                play => Place(play, 2000, enEnemyType.Egg, enEnemyType.Queen),
                play => { at2000 = Types(play); Place(play, 3000, enEnemyType.Queen, enEnemyType.Egg); },
                play => at3000 = Types(play));

            Assert.DoesNotContain(enEnemyType.King, at2000);
            Assert.Contains(enEnemyType.Queen, at2000);
            Assert.Contains(enEnemyType.King, at3000);
            Assert.DoesNotContain(enEnemyType.Queen, at3000);
        }

        private static void Place(object play, int score, params enEnemyType[] types)
        {
            Set(play, "score", score);
            List<stEnemy> enemies = (List<stEnemy>)Get(play, "myEnemies");
            // Clearing first means only the placed enemies take part; all are placed at one spot,
            // 300 units to the ship's right, so they overlap.
            enemies.Clear();
            Vector2 spot = ((clsObject2D)Get(play, "spShip")).Position + new Vector2(300, 0);
            foreach (enEnemyType type in types)
                enemies.Add(new stEnemy(spot, 0, Vector2.Zero, type));
        }

        private static List<enEnemyType> Types(object play)
        {
            return ((List<stEnemy>)Get(play, "myEnemies")).ConvertAll(e => e.enemyType);
        }

        [Theory]
        [InlineData(Buttons.Y)]
        [InlineData(Buttons.X)]
        public void AOnTheGameOverScreenEndsTheGame(Buttons scheme)
        {
            Script script = new Script();
            object play = null;
            script.Press("START", Buttons.Start).Press("CONTROLS", scheme).Press("TITLE", Buttons.A)
                .Then(() => script.Active("PLAY"))
                .Then(() =>
                {
                    play = script.Game.GameScreens.Object("PLAY");
                    Set(play, "lives", 0);
                    // With no lives left and a short death timer, the game-over screen appears
                    // within a frame or two.
                    Set(play, "deathTimeOut", 0.01f);
                    return true;
                })
                // A, once the death timer has run out; a trial game goes on to PROMO.
                .Then(() => (float)Get(play, "deathTimeOut") == 0, Buttons.A)
                .Then(() => script.Active("PROMO"));

            // Well inside the four minutes of trial play, whose end would also bring PROMO.
            Assert.True(script.Run(5000));
        }

        [Theory]
        [InlineData(Buttons.Y)]
        [InlineData(Buttons.X)]
        public void EnemyFireCostsNothingWhileTheShipIsImmune(Buttons scheme)
        {
            float immuneShields = 0, shields = 0;
            int immuneLives = 0;
            Play(scheme,
                play =>
                {
                    Place(play, 0, enEnemyType.Egg);
                    // The death timer is cleared so the ship is live and only the immunity timer
                    // protects it.
                    Set(play, "deathTimeOut", 0f);
                    Set(play, "immuneTimeOut", 1f);
                    // The shot starts on the ship's own position, so it reaches the ship in the
                    // first frame.
                    stProjectile shot = new stProjectile(((clsObject2D)Get(play, "spShip")).Position, 0, Vector2.Zero, enProjectileType.Shot, 1f, false);
                    ((List<stProjectile>)Get(play, "myProjectiles")).Add(shot);
                },
                play =>
                {
                    immuneShields = (float)Get(play, "shieldPower");
                    immuneLives = (int)Get(play, "lives");
                    // With immunity cleared here, the next frame's hits count.
                    Set(play, "immuneTimeOut", 0f);
                },
                play => shields = (float)Get(play, "shieldPower"));

            // Shields and lives were untouched during immunity.
            Assert.Equal(4f, immuneShields);
            Assert.Equal(3, immuneLives);
            // After immunity ends, the shields must fall below 3.5.
            Assert.True(shields < 3.5f);
        }
    }
}
