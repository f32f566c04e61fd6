#region Using Directives

using Microsoft.Xna.Framework;

#endregion

namespace AnarchyEngine.Core.GameScreen
{
    public class PerlinNoise
    {
        /// <summary>
        /// Interpolates between two values.
        /// </summary>
        public float Interpolate(float a, float b, float x)
        {
            // SmoothStep eases the blend: x = 0.5 gives the midpoint, and the slope is zero at 0
            // and 1.
            return MathHelper.SmoothStep(a, b, x);
        }

        /// <summary>
        /// Generates white noise.
        /// </summary>
        public float Noise(int x, int y)
        {
            // Same lattice point always gives the same value; integer overflow wraps (unchecked by
            // default) and is part of the hash.
            int n = x + y * 57;
            n = (n << 13) ^ n;
            // The masked value is 0..2^31-1, so the result lies in (-1, 1].
            return (1.0f - ((n * (n * n * 15731 + 789221) + 1376312589) & 0x7fffffff) / 1073741824.0f);
        }

        /// <summary>
        /// Generates smooth noise based on the specified white noise.
        /// </summary>
        public float SmoothNoise(int x, int y)
        {
            // Weights 4/16 + 4/8 + 1/4 sum to 1, so the output keeps the white-noise range.
            float corners = (Noise(x - 1, y - 1) + Noise(x + 1, y - 1) + Noise(x - 1, y + 1) + Noise(x + 1, y + 1)) / 16.0f;
            float sides = (Noise(x - 1, y) + Noise(x + 1, y) + Noise(x, y - 1) + Noise(x, y + 1)) / 8.0f;
            float center = Noise(x, y) / 4.0f;
 
            return corners + sides + center;
        }

        /// <summary>
        /// Generates interpolated noise based on the specified white noise.
        /// </summary>
        public float InterpolatedNoise(float x, float y)
        {
            // Rounded down, so a negative input also gives a fraction from 0 to 1.
            int integerX = (int)System.Math.Floor(x);
            float fractionalX = x - integerX;

            int integerY = (int)System.Math.Floor(y);
            float fractionalY = y - integerY;
 
            float v1 = Noise(integerX, integerY);
            float v2 = Noise(integerX + 1, integerY);
            float v3 = Noise(integerX, integerY + 1);
            float v4 = Noise(integerX + 1, integerY + 1);
 
            // Blend along X on both rows, then blend those along Y.
            float i1 = Interpolate(v1, v2, fractionalX);
            float i2 = Interpolate(v3, v4, fractionalX);

            return Interpolate(i1, i2, fractionalY);
        }

        /// <summary>
        /// Octaves i = 0..3 use frequency 2^i and amplitude 0.75^i: frequencies 1, 2, 4, 8 with
        /// amplitudes 1, 0.75, 0.56, 0.42, so the sum can still exceed 1.
        /// </summary>
        public float GetNoise(float x, float y)
        {
            float persistence = 0.75f;
            float octaves = 4.0f;
 
            float total = 0.0f;

            float octaveSubtract = octaves - 1;
 
            for (int i = 0; i <= octaveSubtract; ++i)
            {
                float frequency = (float)System.Math.Pow(2, i);
                float amplitude = (float)System.Math.Pow(persistence, i);
 
                total += InterpolatedNoise(x * frequency, y * frequency) * amplitude;
            }
 
            return total;
        }
    }
}
