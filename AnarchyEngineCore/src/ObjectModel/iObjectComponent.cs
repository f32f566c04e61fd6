namespace AnarchyEngine.Core.ObjectModel
{
    /// <summary>
    /// Marks the engine's clsObjectComponent.
    /// </summary>
    public interface iObjectComponent
    {
    }
}
