namespace AnarchyEngine.Core.RenderTargets
{
    /// <summary>
    /// Marks the engine's clsRenderTargetManager.
    /// </summary>
    public interface iRenderTargetManager
    {
    }
}
