namespace Nebulon.GameScreens
{
    /// <summary>
    /// Marks the game's clsGameScreenControlScheme.
    /// </summary>
    public interface iGameScreenControlScheme
    {
    }
}
