using System;

namespace AnarchyEngine.Core.HighScores
{
    /// <summary>
    /// One entry of the high score table: who scored, the score, and a message that the game
    /// stores with it.
    /// </summary>
    [Serializable]
    public class Highscore
    {
        public string Gamer;
        public int Score;
        public string Message;

        public Highscore()
        {
        }
    }
}
