namespace AnarchyEngine.Core.PostProcess
{
    /// <summary>
    /// Marks the engine's clsPostProcess_Static.
    /// </summary>
    public interface iPostProcess_Static
    {
    }
}
