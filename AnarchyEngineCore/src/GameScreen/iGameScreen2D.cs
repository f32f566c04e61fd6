namespace AnarchyEngine.Core.GameScreen
{
    /// <summary>
    /// Marks the engine's clsGameScreen2D.
    /// </summary>
    public interface iGameScreen2D
    {
    }
}
