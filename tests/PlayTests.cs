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
        /// dual-stick), then runs the steps one frame apart on the play screen; each step gets the
        /// screen's private fields by name.
        /// </summary>
        private static void Play(Buttons scheme, params Action<Func<string, object>, Action<string, object>>[] steps)
        {
            Script script = new Script();
            script.Press("START", Buttons.Start).Press("CONTROLS", scheme).Press("TITLE", Buttons.A)
                .Then(() => script.Active("PLAY"));
            foreach (var step in steps)
                script.Then(() =>
                {
                    object play = script.Game.GameScreens.Object("PLAY");
                    step(name => play.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(play),
                        (name, value) => play.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(play, value));
                    return true;
                });
            Assert.True(script.Run(30000));
        }

        [Theory]
        [InlineData(Buttons.Y)]
        [InlineData(Buttons.X)]
        public void EggAndQueenMakeAKingAbove2500PointsInEitherOrder(Buttons scheme)
        {
            List<enEnemyType> at2000 = null, at3000 = null;
            Play(scheme,
                (get, set) => Place(get, set, 2000, enEnemyType.Egg, enEnemyType.Queen),
                (get, set) => { at2000 = Types(get); Place(get, set, 3000, enEnemyType.Queen, enEnemyType.Egg); },
                (get, set) => at3000 = Types(get));

            Assert.DoesNotContain(enEnemyType.King, at2000);
            Assert.Contains(enEnemyType.Queen, at2000);
            Assert.Contains(enEnemyType.King, at3000);
            Assert.DoesNotContain(enEnemyType.Queen, at3000);
        }

        private static void Place(Func<string, object> get, Action<string, object> set, int score, params enEnemyType[] types)
        {
            set("score", score);
            List<stEnemy> enemies = (List<stEnemy>)get("myEnemies");
            enemies.Clear();
            Vector2 spot = ((clsObject2D)get("spShip")).Position + new Vector2(300, 0);
            foreach (enEnemyType type in types)
                enemies.Add(new stEnemy(spot, 0, Vector2.Zero, type));
        }

        private static List<enEnemyType> Types(Func<string, object> get)
        {
            return ((List<stEnemy>)get("myEnemies")).ConvertAll(e => e.enemyType);
        }

        [Theory]
        [InlineData(Buttons.Y)]
        [InlineData(Buttons.X)]
        public void EnemyFireCostsNothingWhileTheShipIsImmune(Buttons scheme)
        {
            float immuneShields = 0, shields = 0;
            int immuneLives = 0;
            Play(scheme,
                (get, set) =>
                {
                    Place(get, set, 0, enEnemyType.Egg);
                    set("deathTimeOut", 0f);
                    set("immuneTimeOut", 1f);
                    stProjectile shot = new stProjectile(((clsObject2D)get("spShip")).Position, 0, Vector2.Zero, enProjectileType.Shot, 1f, false);
                    ((List<stProjectile>)get("myProjectiles")).Add(shot);
                },
                (get, set) =>
                {
                    immuneShields = (float)get("shieldPower");
                    immuneLives = (int)get("lives");
                    set("immuneTimeOut", 0f);
                },
                (get, set) => shields = (float)get("shieldPower"));

            Assert.Equal(4f, immuneShields);
            Assert.Equal(3, immuneLives);
            Assert.True(shields < 3.5f);
        }
    }
}
