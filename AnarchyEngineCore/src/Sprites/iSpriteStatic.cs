namespace AnarchyEngine.Core.Sprites
{
    /// <summary>
    /// Marks the engine's clsSpriteStatic.
    /// </summary>
    public interface iSpriteStatic
    {
    }
}
