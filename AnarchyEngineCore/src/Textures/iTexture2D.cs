namespace AnarchyEngine.Core.Textures
{
    /// <summary>
    /// Marks the engine's clsTexture2D.
    /// </summary>
    public interface iTexture2D
    {
    }
}
