namespace AnarchyEngine.Core.GameScreen
{
    /// <summary>
    /// Marks the engine's clsGameScreenManager.
    /// </summary>
    public interface iGameScreenManager
    {
    }
}
