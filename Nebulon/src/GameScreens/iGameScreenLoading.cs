namespace Nebulon.GameScreens
{
    /// <summary>
    /// Marks the game's clsGameScreenLoading.
    /// </summary>
    public interface iGameScreenLoading
    {
    }
}
