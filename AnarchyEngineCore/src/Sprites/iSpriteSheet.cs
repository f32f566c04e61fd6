namespace AnarchyEngine.Core.Sprites
{
    /// <summary>
    /// Marks the engine's clsSpriteSheet.
    /// </summary>
    public interface iSpriteSheet
    {
    }
}
