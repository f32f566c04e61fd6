namespace AnarchyEngine.Core.PostProcess
{
    /// <summary>
    /// Marks the engine's clsPostProcessManager.
    /// </summary>
    public interface iPostProcessManager
    {
    }
}
