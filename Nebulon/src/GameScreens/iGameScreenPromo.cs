namespace Nebulon.GameScreens
{
    /// <summary>
    /// Marks the game's clsGameScreenPromo.
    /// </summary>
    public interface iGameScreenPromo
    {
    }
}
