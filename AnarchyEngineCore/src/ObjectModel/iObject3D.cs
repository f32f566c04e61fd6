namespace AnarchyEngine.Core.ObjectModel
{
    /// <summary>
    /// Marks the engine's clsObject3D.
    /// </summary>
    public interface iObject3D
    {
    }
}
