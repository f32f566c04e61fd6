namespace AnarchyEngine.Core.ObjectModel
{
    /// <summary>
    /// How a 3D object turns: by Euler angles or by a quaternion.
    /// </summary>
    public enum enRotationType
    {
        Euler,
        Quaternion,
    }
}
