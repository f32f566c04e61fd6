namespace AnarchyEngine.Core.ObjectModel
{
    /// <summary>
    /// Marks the engine's clsObject2D.
    /// </summary>
    public interface iObject2D
    {
    }
}
