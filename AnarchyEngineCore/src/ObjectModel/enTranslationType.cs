namespace AnarchyEngine.Core.ObjectModel
{
    /// <summary>
    /// How a 3D object moves: along Euler angles or along its quaternion.
    /// </summary>
    public enum enTranslationType
    {
        Euler,
        Quaternion,
    }
}
