using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Nebulon.Tests
{
    /// <summary>
    /// Runs a game's own loop, calling step once a frame (before the game's screens update) until
    /// it returns true or the frame budget runs out; then the game exits and its graphics device
    /// is disposed. Returns whether step finished.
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
            try
            {
                game.Run();
            }
            finally
            {
                // MonoGame queues a disposed device's GL context and deletes it in the next game's
                // loop, after this game's window system has been shut down, which crashes the test
                // host. So the device goes now, while its window still exists.
                game.GraphicsDevice.Dispose();
                typeof(GraphicsDevice).GetMethod("DisposeContexts", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            }
            return stepper.Finished;
        }
    }
}
