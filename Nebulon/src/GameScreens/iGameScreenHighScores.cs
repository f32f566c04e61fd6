namespace Nebulon.GameScreens
{
    /// <summary>
    /// Marks the game's clsGameScreenHighScores.
    /// </summary>
    public interface iGameScreenHighScores
    {
    }
}
