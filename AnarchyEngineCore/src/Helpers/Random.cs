/*
 * Wraps one shared System.Random used across the engine.
 */
using System;

namespace AnarchyEngine.Core.Helpers
{
    public static class Random
    {
        private static System.Random rnd = new System.Random();

        public static int RandomInteger(int min, int max)
        {
            // Adds one to max so both bounds can be returned, so (0, 800) can yield 800.
            return rnd.Next(min, max + 1);
        }

        public static float RandomFloat()
        {
            return (float)rnd.NextDouble();
        }
    }
}
