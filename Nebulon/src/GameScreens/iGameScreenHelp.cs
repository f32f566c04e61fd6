namespace Nebulon.GameScreens
{
    /// <summary>
    /// Marks the game's clsGameScreenHelp.
    /// </summary>
    public interface iGameScreenHelp
    {
    }
}
