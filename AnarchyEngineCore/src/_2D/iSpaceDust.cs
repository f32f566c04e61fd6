namespace AnarchyEngine.Core._2D
{
    /// <summary>
    /// Marks the engine's clsSpaceDust.
    /// </summary>
    public interface iSpaceDust
    {
    }
}
