namespace AnarchyEngine.Core.PostProcess
{
    /// <summary>
    /// Marks the engine's clsPostProcess_ScanLines.
    /// </summary>
    public interface iPostProcess_ScanLines
    {
    }
}
