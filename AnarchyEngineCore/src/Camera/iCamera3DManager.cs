namespace AnarchyEngine.Core.Camera
{
    /// <summary>
    /// Marks the engine's clsCamera3DManager.
    /// </summary>
    public interface iCamera3DManager
    {
    }
}
