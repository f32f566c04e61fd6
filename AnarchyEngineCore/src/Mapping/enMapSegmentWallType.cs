namespace AnarchyEngine.Core.Mapping
{
    /// <summary>
    /// The kind of wall on a side of a map segment.
    /// </summary>
    public enum enMapSegmentWallType
    {
    }
}
