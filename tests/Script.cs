using System;
using System.Collections.Generic;
using AnarchyEngine.Core.GameScreen;
using Microsoft.Xna.Framework.Input;
using Nebulon.GameScreens;

namespace Nebulon.Tests
{
    /// <summary>
    /// Plays the real program (clsNebulon with its loading screen, as Program.Main starts it)
    /// through the stand-in controller: each step waits for a condition, then presses buttons for a
    /// few frames and lets them go.
    /// </summary>
    public class Script
    {
        public readonly clsNebulon Game = new clsNebulon();
        public readonly VirtualGamePad Pad;
        public int Frame;
        private readonly Queue<(Func<bool> Until, Buttons Press, int Frames)> steps = new Queue<(Func<bool>, Buttons, int)>();
        private int pressFor, releaseFor;

        public Script()
        {
            Game.LoadingScreenType = typeof(clsGameScreenLoading);
            Pad = new VirtualGamePad(Game);
            Game.Components.Add(Pad);
        }

        /// <summary>
        /// Whether the screen under key is up and running, with no load in progress.
        /// </summary>
        public bool Active(string key)
        {
            string[] keys = Game.GameScreens.Objects() ?? new string[0];
            return Array.IndexOf(keys, "LOADING") < 0 && Array.IndexOf(keys, key) >= 0 &&
                Game.GameScreens.Object(key).State == enGameScreenState.Active;
        }

        public Script Then(Func<bool> until, Buttons press = 0, int frames = 4)
        {
            steps.Enqueue((until, press, frames));
            return this;
        }

        public Script Press(string onScreen, Buttons press, int frames = 4)
        {
            return Then(() => Active(onScreen), press, frames);
        }

        /// <summary>
        /// Runs until every step is done, or the frame budget runs out; returns whether all ran.
        /// </summary>
        public bool Run(int maxFrames)
        {
            return GameRunner.Run(Game, maxFrames, frame =>
            {
                Frame = frame;
                if (pressFor > 0 && --pressFor == 0)
                {
                    Pad.Held = 0;
                    releaseFor = 4;
                }
                else if (pressFor == 0 && releaseFor > 0)
                    releaseFor--;
                else if (pressFor == 0 && steps.Count > 0 && steps.Peek().Until())
                {
                    var step = steps.Dequeue();
                    Pad.Held = step.Press;
                    pressFor = step.Press == 0 ? 0 : step.Frames;
                }
                return steps.Count == 0 && pressFor == 0 && releaseFor == 0;
            });
        }
    }
}
