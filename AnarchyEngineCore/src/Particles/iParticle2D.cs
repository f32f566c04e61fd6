namespace AnarchyEngine.Core.Particles
{
    /// <summary>
    /// Marks the engine's clsParticle2D.
    /// </summary>
    public interface iParticle2D
    {
    }
}
