/*
 * Turns elapsed seconds into a sine wave at modSpeed radians per second. ModulatePlusMinus returns
 * it in the range -1 to 1, and ModulatePlus shifts and halves it into the range 0 to 1.
 */
#region Using Directives

using System;

#endregion

namespace AnarchyEngine.Core.Helpers
{
    public static class Modulator
    {
        public static float ModulatePlus(double totalSeconds, float modSpeed)
        {
            float result = (float)Math.Sin(totalSeconds * modSpeed);
            result += 1.0f;
            result *= 0.5f;
            return result;
        }
        public static float ModulatePlusMinus(double totalSeconds, float modSpeed)
        {
            return (float)Math.Sin(totalSeconds * modSpeed);
        }
    }

}
