namespace AnarchyEngine.Core.GameScreen
{
    /// <summary>
    /// Marks the engine's clsGameScreen3D.
    /// </summary>
    public interface iGameScreen3D
    {
    }
}
