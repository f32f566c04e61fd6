namespace AnarchyEngine.Core.ObjectModel
{
    /// <summary>
    /// Marks the engine's clsObjectComponentManager.
    /// </summary>
    public interface iObjectComponentManager
    {
    }
}
