namespace AnarchyEngine.Core.Terrain
{
    /// <summary>
    /// Where a child patch sits in its parent's 3x3 split.
    /// </summary>
    public enum enQuadPosition
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Centre,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }
}
