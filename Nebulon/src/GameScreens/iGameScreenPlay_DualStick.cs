namespace Nebulon.GameScreens
{
    /// <summary>
    /// Marks the game's clsGameScreenPlay_DualStick.
    /// </summary>
    public interface iGameScreenPlay_DualStick
    {
    }
}
