namespace AnarchyEngine.Core.ObjectModel
{
    /// <summary>
    /// Marks the engine's clsObject2DManager.
    /// </summary>
    public interface iObject2DManager
    {
    }
}
