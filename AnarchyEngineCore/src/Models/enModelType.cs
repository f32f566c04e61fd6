namespace AnarchyEngine.Core.Models
{
    /// <summary>
    /// Skinned models are drawn through their bones; static models have none.
    /// </summary>
    public enum enModelType
    {
        Skinned,
        Static,
    }
}
