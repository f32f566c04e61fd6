namespace AnarchyEngine.Core.GameScreen
{
    /// <summary>
    /// Marks the engine's clsGameScreenNoise.
    /// </summary>
    public interface iGameScreenNoise
    {
    }
}
