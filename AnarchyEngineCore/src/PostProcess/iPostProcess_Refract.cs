namespace AnarchyEngine.Core.PostProcess
{
    /// <summary>
    /// Marks the engine's clsPostProcess_Refract.
    /// </summary>
    public interface iPostProcess_Refract
    {
    }
}
