/*
 * Holds a score popup's screen position and text, with a time-out that starts at 1.0.
 */
using Microsoft.Xna.Framework;

namespace Nebulon.GameScreens
{
    public struct stScoreText
    {
        public Vector2 position;
        public string score;
        public float timeOut;

        public stScoreText(Vector2 position, string score)
        {
            this.position = position;
            this.score = score;
            timeOut = 1.0f;
        }

    }
}
