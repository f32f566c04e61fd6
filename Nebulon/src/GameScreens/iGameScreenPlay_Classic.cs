namespace Nebulon.GameScreens
{
    /// <summary>
    /// Marks the game's clsGameScreenPlay_Classic.
    /// </summary>
    public interface iGameScreenPlay_Classic
    {
    }
}
