namespace Nebulon.GameScreens
{
    /// <summary>
    /// Marks the game's clsGameScreenTitle.
    /// </summary>
    public interface iGameScreenTitle
    {
    }
}
