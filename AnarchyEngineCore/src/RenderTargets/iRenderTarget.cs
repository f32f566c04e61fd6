namespace AnarchyEngine.Core.RenderTargets
{
    /// <summary>
    /// Marks the engine's clsRenderTarget.
    /// </summary>
    public interface iRenderTarget
    {
    }
}
