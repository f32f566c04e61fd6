namespace AnarchyEngine.Core.ObjectModel
{
    /// <summary>
    /// Marks the engine's clsObject3DManager.
    /// </summary>
    public interface iObject3DManager
    {
    }
}
