namespace AnarchyEngine.Core.PostProcess
{
    /// <summary>
    /// Marks the engine's clsPostProcess_RadialBlur.
    /// </summary>
    public interface iPostProcess_RadialBlur
    {
    }
}
