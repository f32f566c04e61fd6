using System;
using System.Collections;
using System.Reflection;
using AnarchyEngine.Core.Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Nebulon.Tests
{
    /// <summary>
    /// Runs a game's own loop, calling step once a frame (before the game's screens update) until
    /// it returns true or the frame budget runs out; then the game exits. Returns whether step
    /// finished, and disposes the game.
    /// </summary>
    public static class GameRunner
    {
        private class Stepper : GameComponent
        {
            public Func<int, bool> Step;
            public int Frames;
            public int MaxFrames;
            public bool Finished;

            public Stepper(Game game) : base(game) { }

            public override void Update(GameTime gameTime)
            {
                if (Finished || Frames++ >= MaxFrames)
                {
                    Game.Exit();
                    return;
                }
                Finished = Step(Frames);
            }
        }

        public static bool Run(Game game, int maxFrames, Func<int, bool> step)
        {
            Stepper stepper = new Stepper(game) { Step = step, MaxFrames = maxFrames };
            game.Components.Add(stepper);
            // MonoGame (DesktopGL) keeps a disposed game's GL context in a static list that the next
            // game's loop deletes after SDL has started again, which crashes the process (MonoGame
            // issue 7353). That context went with the old window; drop it.
            IList staleContexts = typeof(GraphicsDevice).GetField("_disposeContexts", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null) as IList;
            if (staleContexts != null)
                staleContexts.Clear();
            game.Run();
            // The window goes with the game, so the next game's window is the only one.
            game.Dispose();
            return stepper.Finished;
        }

        /// <summary>
        /// Runs a bare engine game for one frame and hands it to step, which has the graphics
        /// device and SpriteBatch to work with.
        /// </summary>
        public static void RunOnce(Action<clsGameBase> step)
        {
            clsGameBase game = new clsGameBase();
            Assert.True(Run(game, 10, frame => { step(game); return true; }));
        }
    }
}
