namespace AnarchyEngine.Core.Particles
{
    /// <summary>
    /// Marks the engine's clsParticleSystem2D.
    /// </summary>
    public interface iParticleSystem2D
    {
    }
}
