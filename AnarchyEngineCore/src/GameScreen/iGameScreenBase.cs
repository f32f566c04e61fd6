namespace AnarchyEngine.Core.GameScreen
{
    /// <summary>
    /// Marks the engine's clsGameScreenBase.
    /// </summary>
    public interface iGameScreenBase
    {
    }
}
