namespace AnarchyEngine.Core.Mapping
{
    /// <summary>
    /// The kind of floor of a map segment.
    /// </summary>
    public enum enMapSegmentFloorType
    {
    }
}
