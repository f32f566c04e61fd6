namespace AnarchyEngine.Core.Lighting
{
    /// <summary>
    /// The kind of a light; only point lights are used.
    /// </summary>
    public enum enLightType
    {
        Point,
    }
}
