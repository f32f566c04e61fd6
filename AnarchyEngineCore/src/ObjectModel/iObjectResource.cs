namespace AnarchyEngine.Core.ObjectModel
{
    /// <summary>
    /// Marks the engine's clsObjectResource.
    /// </summary>
    public interface iObjectResource
    {
    }
}
