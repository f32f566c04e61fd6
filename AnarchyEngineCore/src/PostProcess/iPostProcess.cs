namespace AnarchyEngine.Core.PostProcess
{
    /// <summary>
    /// Marks the engine's clsPostProcess.
    /// </summary>
    public interface iPostProcess
    {
    }
}
