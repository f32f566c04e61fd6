namespace AnarchyEngine.Core.ObjectModel
{
    /// <summary>
    /// Marks the engine's clsObjectResourceManager.
    /// </summary>
    public interface iObjectResourceManager
    {
    }
}
