namespace AnarchyEngine.Core.Lighting
{
    /// <summary>
    /// Marks the engine's clsLight.
    /// </summary>
    public interface iLight
    {
    }
}
