namespace AnarchyEngine.Core.Lighting
{
    /// <summary>
    /// Marks the engine's clsLightManager.
    /// </summary>
    public interface iLightManager
    {
    }
}
