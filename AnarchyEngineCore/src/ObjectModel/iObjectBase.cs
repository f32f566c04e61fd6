namespace AnarchyEngine.Core.ObjectModel
{
    /// <summary>
    /// Marks the engine's clsObjectBase.
    /// </summary>
    public interface iObjectBase
    {
    }
}
