namespace AnarchyEngine.Core.Camera
{
    /// <summary>
    /// Marks the engine's clsCamera2DManager.
    /// </summary>
    public interface iCamera2DManager
    {
    }
}
