namespace AnarchyEngine.Core.ObjectModel
{
    /// <summary>
    /// Marks the engine's clsObjectBaseManager.
    /// </summary>
    public interface iObjectBaseManager
    {
    }
}
