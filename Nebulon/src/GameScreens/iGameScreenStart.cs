namespace Nebulon.GameScreens
{
    /// <summary>
    /// Marks the game's clsGameScreenStart.
    /// </summary>
    public interface iGameScreenStart
    {
    }
}
